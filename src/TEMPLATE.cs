/*
 * An empty MonoBehaviour with no fields or Unity messages, so attaching it adds no behaviour.
 */
using UnityEngine;

public class TEMPLATE : MonoBehaviour {

}

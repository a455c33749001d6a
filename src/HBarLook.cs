using UnityEngine;

/// <summary>
/// Holds the handlebar look state that VarBufferScr reads (1 is on).
/// </summary>
public class HBarLook : MonoBehaviour {

	public int Alpha;
}

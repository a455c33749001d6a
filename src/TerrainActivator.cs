/*
 * Holds a single GameObject reference, mTerrain, set in the editor.
 */
using UnityEngine;

public class TerrainActivator : MonoBehaviour {
	public GameObject mTerrain;
}

using UnityEngine;

/// <summary>
/// Reacts only to the player board by name; no action is taken yet.
/// </summary>
public class FinalTrig : MonoBehaviour 
{
	void OnTriggerEnter(Collider other) 
	{
		if (other.name == "Cube_board")
		{
		}
	}
}

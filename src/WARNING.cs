/*
 * Shows a centred warning box once Cube_board enters the trigger, and never hides it again.
 */
using UnityEngine;

public class WARNING : MonoBehaviour 
{
	bool display1;

	void OnTriggerEnter(Collider other) 
	{
		if (other.name == "Cube_board")
		{
			display1 = true;
		}
	}
	
	void OnGUI () 
	{
		if(display1)
			{
			GUI.Box (new Rect (Screen.width* 0.5f - 200, Screen.height * 0.5f, 200, 40), "DON'T DO it, Man!");
			}
	}
}

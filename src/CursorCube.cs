/*
 * Hides the mouse cursor and moves this object to follow the mouse.
 */
using UnityEngine;

public class CursorCube : MonoBehaviour 
{	
	void Start () 
	{
		Screen.showCursor= false;
	}
	
	void Update () 
	{
		Vector3 tmpPos = Vector3.zero;	
		tmpPos.z =  transform.localPosition.z ;
		// The screen's left edge maps to x -5 and its right edge to 5.5.
		tmpPos.x = Input.mousePosition.x / Screen.width*10.5f-5 ;
		tmpPos.y = Input.mousePosition.y / Screen.height*4 +0.7f;

		transform.localPosition = tmpPos;
	}
}

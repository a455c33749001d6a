using UnityEngine;

public class TextButton3D : MonoBehaviour {

	public AudioClip hoverSound;
	public AudioClip beep;
	public ButtonAction onAction;
	private bool inClickArea = false;
	

	void OnTriggerEnter(Collider other)
	{
		if ( other.tag == "Cursor"){

			// Enter and exit scale by the same factor so the size returns.
			transform.localScale *= 1.4f;
			inClickArea= true;

			onAction.onHover();	
		}
		
	}
	
	void OnTriggerExit(Collider other)
	{ 
		if (other.tag == "Cursor")
		{
			transform.localScale /= 1.4f; 
			inClickArea = false; 
			
		} 
	}

	// A button hidden with the cursor on it gets no exit message: it lets go of the cursor here.
	void OnDisable()
	{
		if (inClickArea) { transform.localScale /= 1.4f; inClickArea = false; }
	}

	void OnTriggerStay(Collider other)
	{ 
		if ( other.tag == "Cursor" )
		{
			// Keeps the flag set while the cursor stays inside the trigger.
			inClickArea = true;
		}
	}
	
	void Update() {
		// Clicks register only while the cursor collider is inside this button's trigger.
		if (Input.GetMouseButtonDown(0) && inClickArea )
		{
			onAction.Run(); 
		} 
		
	}
}

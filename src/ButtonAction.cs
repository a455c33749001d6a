/*
 * Base for button behaviours: Run throws unless overridden, onHover does nothing.
 */
using UnityEngine;

public class ButtonAction : MonoBehaviour {
	
	public virtual void Run () {

		throw new System.NotImplementedException("Did not override run method in ButtonAction base class");
	}

	public virtual void onHover() {
		
	}
}

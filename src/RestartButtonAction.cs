/*
 * Hides this button's parent object when run; nothing else changes.
 */
using UnityEngine;

public class RestartButtonAction : ButtonAction {

	public override void Run () {

		transform.parent.active = false; 
	}
}

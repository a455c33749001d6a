/*
 * Asks the MenuManager on mMenuGameObject to scroll the track list down.
 */
using UnityEngine;

public class ScrollDownButtonAction : ButtonAction {
	
	public GameObject mMenuGameObject;

	public override void Run () {

		MenuManager manager = mMenuGameObject.GetComponent<MenuManager>();
		manager.scrollTracksDown();
	}
}

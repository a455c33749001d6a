/*
 * Swaps menus when run: hides currentMenu and shows settingsMenu in its place.
 */
using UnityEngine;

public class SettingsButtonAction : ButtonAction {
	
	public GameObject settingsMenu;
	public GameObject currentMenu;
	
	public override void Run ()
	{
		currentMenu.transform.active = false;
		settingsMenu.transform.active = true;
	}
}

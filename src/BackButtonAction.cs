/*
 * Hides currentMenu and shows previousMenu, stepping back one menu level.
 */
using UnityEngine;

public class BackButtonAction : ButtonAction {

	public GameObject previousMenu;
	public GameObject currentMenu;

	public override void Run ()
	{
		currentMenu.transform.active = false;
		previousMenu.transform.active = true;
	}
}

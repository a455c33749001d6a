/*
 * Starts the level through the GeneralManager instance when the button fires.
 */
using UnityEngine;

public class PlayButtonAction : ButtonAction {

	public override void Run () {

		GeneralManager.getInstance().playLevel();
	} 
}

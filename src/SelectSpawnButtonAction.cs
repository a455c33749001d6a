using UnityEngine;

/// <summary>
/// Select spawn button action.
/// </summary>
public class SelectSpawnButtonAction : ButtonAction {
	
	public int SpawnPositionNum;

	/// <summary>
	/// Run this instance.
	/// </summary>
	public override void Run () {

		PlayerPrefs.SetInt("spownpos", SpawnPositionNum); // spawn position is attacher to tack model
		// AutoStart is set before loading level 0 so the loaded scene can start directly at the
		// chosen spawn.
		PlayerPrefs.SetInt("AutoStart", 1);
		Application.LoadLevel(0);
	}
}

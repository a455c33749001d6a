using UnityEngine;

/// <summary>
/// Exit button action: opens the project site and quits the application.
/// </summary>
public class ExitButtonAction : ButtonAction {

	/// <summary>
	/// Run this instance.
	/// </summary>
	public override void Run ()
	{
		// The page opens before quitting; in the editor Quit does nothing.
		Application.OpenURL("http://project-blog.example");
		Application.Quit();
	}

}

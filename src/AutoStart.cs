/*
 * Each frame, runs onAction once the saved AutoStart preference is 1 or the auto field is set.
 */
using UnityEngine;

public class AutoStart : MonoBehaviour
{
	public ButtonAction onAction;
	
	public bool auto = false;
	
	void Update ()
	{		
		if (PlayerPrefs.GetInt("AutoStart") == 1 || auto == true )
		{
			PlayerPrefs.SetInt("AutoStart", 0);
			if( onAction != null )
				onAction.Run();
		}
	}
}

/*
 * Toggles the saved OVRBalanceLock preference between 0 and 1 on each Run and updates the label to
 * match; Start shows the label for the saved value.
 */
using UnityEngine;

public class NoOculusAction : ButtonAction {

	public TextMesh text;

	void Start () {

		int OVR = PlayerPrefs.GetInt("OVRBalanceLock");

 
		if (OVR == 0)
		{
			text.text= "DisableOculusInput";
		}
		
		else if (OVR == 1)
		{
			text.text= "EnableOculusInput";
		}
		

	}
	
	public override void Run () {
	
		int OVR = PlayerPrefs.GetInt("OVRBalanceLock");
		
		
		if (OVR == 1)
		{
			PlayerPrefs.SetInt("OVRBalanceLock", 0);
			text.text= "DisableOculusInput";
		}
		
		// OVR is the value read before the change, so only one branch runs per call.
		if (OVR == 0)
		{
			PlayerPrefs.SetInt("OVRBalanceLock", 1);
			text.text= "EnableOculusInput";
		}

	}
}

/*
 * Hands its camera to the shared camera manager under its type during Awake.
 */
using UnityEngine;

public class CameraSetter : MonoBehaviour 
{
	public Camera cameraToSet;
	public CameraType cameraType;
	
	void Awake()
	{
		Camera_Menager.getInstance().setCamera(cameraType,cameraToSet);
	}
}

/*
 * Passes its object to the camera manager through setMenuVRCamerasController during Awake.
 */
using UnityEngine;

public class menuCamerasVRControllerSetter : MonoBehaviour 
{
	public GameObject mMenuCamerasControllerGameObject;

	void Awake()
	{
		Camera_Menager.getInstance().setMenuVRCamerasController(mMenuCamerasControllerGameObject);
	}
}

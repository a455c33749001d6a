/*
 * Hands its rider mesh object to the shared camera manager during Awake.
 */
using UnityEngine;

public class bikerMeshSetter : MonoBehaviour 
{
	public GameObject mBikerGameObject;

	void Awake()
	{
		Camera_Menager.getInstance().setBikerMeshGameObject(mBikerGameObject);
	}
}

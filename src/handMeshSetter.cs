/*
 * Hands its hand mesh object to the shared camera manager during Awake.
 */
using UnityEngine;

public class handMeshSetter : MonoBehaviour 
{
	public GameObject mHandMeshGameObject;

	void Awake()
	{
		Camera_Menager.getInstance().setHandsMeshGameObject(mHandMeshGameObject);
	}
}

// Stand-in for the first-person walker of Unity's standard assets (the First Person Controller prefab's
// walking script): each frame it moves the object's CharacterController along the Horizontal and
// Vertical axes in the object's facing, at speed units a second. No jumping and no gravity.
using UnityEngine;

public class FPSWalker : MonoBehaviour
{
	public float speed = 6f;

	void Update()
	{
		var motion = transform.TransformDirection(new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical")));
		GetComponent<CharacterController>().Move(motion * speed * Time.deltaTime);
	}
}

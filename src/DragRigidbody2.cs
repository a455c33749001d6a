using UnityEngine;

/// <summary>
/// Tells whether the ray from the main camera's centre hits a rigidbody, for the walk-mode crosshair.
/// </summary>
public class DragRigidbody2 : MonoBehaviour {

	public bool OnObject;

	void Update () {
		Camera mainCamera = Camera.main;
		RaycastHit hit;
		OnObject = mainCamera != null
			&& Physics.Raycast(mainCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f)), out hit)
			&& hit.rigidbody != null;
	}
}

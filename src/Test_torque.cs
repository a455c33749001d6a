using UnityEngine;

/// <summary>
/// Holds only a Rigidbody reference and does nothing per frame.
/// </summary>
public class Test_torque : MonoBehaviour {

	public Rigidbody body;

	// Update is called once per frame
	void Update () {

	}
}

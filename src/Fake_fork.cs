using UnityEngine;

public class Fake_fork : MonoBehaviour {



	public Transform TrueFork;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Copies only the height of the real fork, leaving x and z untouched, with both in their
		// own parents' local space.
		transform.localPosition = new Vector3(transform.localPosition.x, TrueFork.localPosition.y , transform.localPosition.z);
	}
}

using UnityEngine;

/// <summary>
/// Tells which ground zone the bike rolls in: the zone's trigger says its number by its tag
/// (Area1, Area2, Area3); 0 means no zone.
/// </summary>
public class AreaDetector : MonoBehaviour {

	public int area = 0;

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Area1") area = 1;
		else if (other.tag == "Area2") area = 2;
		else if (other.tag == "Area3") area = 3;
	}

	void OnTriggerExit(Collider other) {
		if (other.tag == "Area" + area) area = 0;
	}
}

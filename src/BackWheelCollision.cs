/*
 * Plays one random clip each time this object gets closer to Wh1 than its starting distance by
 * more than shift, then rearms once that gap falls below shift again.
 */
using UnityEngine;

public class BackWheelCollision : MonoBehaviour {
	
	public GameObject Wh1;
	private float  Dst1Init;
	public AudioClip[] aclips;
	
	private bool trig1;
	public float volVar;
	public float NewX1;
	public float m_volume = 1f;
	public float shift = 1f;

	
	AudioClip GetAudio()
	{
		
		return aclips[Random.Range(0, aclips.Length)];
	}
		
	void Start () {

		Dst1Init = Vector3.Distance (transform.position, Wh1.transform.position);
	
	}
	void Update () 
	{
		NewX1 = Dst1Init - Vector3.Distance(transform.position, Wh1.transform.position);
		if (NewX1 > shift && trig1 == false){
			// Volume is drawn between (1 - volVar) and 1, times m_volume; e.g. volVar 0.2 and
			// m_volume 1 give 0.8 to 1.
			audio.volume = Random.Range (1f - volVar, 1f) * m_volume;
			audio.PlayOneShot(GetAudio());
			trig1 = true;
		}
		if (NewX1 < shift){
			trig1 = false;
		}


	
	}
	
}

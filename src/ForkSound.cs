/*
 * Plays one random clip at a randomized volume each time this object gets closer to Wh1 than at
 * Start by more than shift, and rearms below shift.
 */
using UnityEngine;

public class ForkSound : MonoBehaviour {
	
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
		// Positive when closer than at Start; e.g. starting distance 3 and current 1.5 give 1.5,
		// which is above shift 1.
		NewX1 = Dst1Init - Vector3.Distance(transform.position, Wh1.transform.position);
		if (NewX1 > shift && trig1 == false){
			audio.volume = Random.Range (1f - volVar, 1f) * m_volume;
			audio.PlayOneShot(GetAudio());
			trig1 = true;
		}
		if (NewX1 < shift){
			trig1 = false;
		}

	}
}

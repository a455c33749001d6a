/*
 * Flickers a lens flare by ramping its brightness between 1 and a floor of 0.85 minus a random 0
 * to 0.25. At each end it reverses direction with a fresh random step of 0.0015 to 0.0045 per
 * frame.
 */
using UnityEngine;

public class Enveronment1 : MonoBehaviour {
	
	public GameObject Lens1;
	
	private float scale1 = 0.05f;	
	private float scale2;
	
	private float brightness1 = 1.0f;
	

	// Use this for initialization
	void Start () {
	
		scale1 = 0.05f;

	}
	
	// Update is called once per frame
	void Update () {
	
	
		brightness1 =brightness1 + scale1;
		
		if(brightness1>1.0f)
		{
			brightness1=1.0f;
			scale1=(-0.0015f) * Random.Range(1.0f,3.0f);
			scale2 = Random.Range(0.0f,0.25f);
			}
		
		if(brightness1<0.85f-scale2)
		{
			brightness1=0.85f-scale2;
			scale1=(0.0015f) * Random.Range(1.0f,3.0f);
			
		}
		
		Lens1.GetComponent<LensFlare>().brightness = brightness1;
	}
}

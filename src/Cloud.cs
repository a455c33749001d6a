/*
 * Drifts, spins and grows each child cloud mesh, each with its own speed that swings back and
 * forth between a random positive and negative bound.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {
	public MeshRenderer[] clouds;
	public int i;
	public Vector3[] iX;
	public Vector3[] iS;
	public float a;
	public float b;
	public float c;
	public float d;
	
	// Use this for initialization
	void Start () {
		clouds = gameObject.GetComponentsInChildren<MeshRenderer>();
		iX = new Vector3[clouds.Length];
		iS = new Vector3[clouds.Length];
		for(int i = 0; i < clouds.Length; i++){
			iS[i] = clouds[i].transform.localScale;
			// iX holds per-cloud state: x is the bound (3.5 to 4.5 in size) and z the current
			// speed, which starts at a random point inside it.
			iX[i].x = Random.Range(3.5f, 4.5f);
			// Integer Random.Range excludes its max, so this gives -1 or 0 and flips the sign
			// about half the time.
			if (Random.Range(-1, 1) < 0)
				iX[i].x = -iX[i].x;
			iX[i].z = Random.Range(-iX[i].x, iX[i].x);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		for(int i = 0; i < clouds.Length; i++){
			// z moves toward x; once it reaches x, x is negated, so z heads back and the speed
			// oscillates.
			iX[i].z = Mathf.MoveTowards(iX[i].z, iX[i].x, Time.deltaTime*2.5E-02f*d);
			if (iX[i].x == iX[i].z)
				iX[i].x = -iX[i].x;
			clouds[i].transform.Translate(Vector3.left*Time.deltaTime*iX[i].z*a);
			clouds[i].transform.Rotate(Vector3.forward*Time.deltaTime*iX[i].z*b);
			// Scale heads toward twice its start value; when z is negative the step is negative
			// and MoveTowards moves it away instead.
			clouds[i].transform.localScale = Vector3.MoveTowards(clouds[i].transform.localScale, iS[i]*2f, Time.deltaTime*10*iX[i].z*c);   
		}
	}
}

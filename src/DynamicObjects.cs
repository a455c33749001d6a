/*
 * Saves and restores, through PlayerPrefs, the pose and kinematic flag of every Stone_collision
 * under Boxes1, with one key set per index. Start collects the bodies. When the NoDefaultObjects
 * preference is 1, Start also puts the bodies to sleep and reapplies the stored poses. StoreBoxes
 * writes the values. Keys are matched by index, so the child order must stay the same between
 * saving and restoring.
 */
using UnityEngine;

public class DynamicObjects : MonoBehaviour 
{
	private Transform[] BoxPlaces;
	public GameObject Boxes1;
	private Stone_collision[] BoxTempB;
	private int NumBoxes;
	
	void Start () 
	{
		// Passing true also collects inactive children, so they take up indices as well.
		BoxTempB = Boxes1.GetComponentsInChildren<Stone_collision>(true);

		BoxPlaces = new Transform[BoxTempB.Length];
		NumBoxes = BoxTempB.Length;

		for(int i=0; i<BoxTempB.Length; i++)
		{
			BoxPlaces[i] = BoxTempB[i].GetComponent<Transform>().transform;
			
			if(PlayerPrefs.GetInt("NoDefaultObjects") == 1)
			{
				BoxTempB[i].GetComponent<Rigidbody>().Sleep();
			}
		}

		if(PlayerPrefs.GetInt("NoDefaultObjects") == 1)
		{
			ReStoreBoxes();
		}		
	}
	
	void Update()
	{
		if(NumBoxes>0){NumBoxes--;}
	}

	public void StoreBoxes()
	{
		for(int i=0; i<BoxPlaces.Length; i++)
		{
			PlayerPrefs.SetFloat("BoxPlaces_pos_x" + i, BoxPlaces[i].position.x);
			PlayerPrefs.SetFloat("BoxPlaces_pos_y" + i, BoxPlaces[i].position.y);
			PlayerPrefs.SetFloat("BoxPlaces_pos_z" + i, BoxPlaces[i].position.z);

			PlayerPrefs.SetFloat("BoxPlaces_rot_x" + i, BoxPlaces[i].rotation.x);
			PlayerPrefs.SetFloat("BoxPlaces_rot_y" + i, BoxPlaces[i].rotation.y);
			PlayerPrefs.SetFloat("BoxPlaces_rot_z" + i, BoxPlaces[i].rotation.z);
			PlayerPrefs.SetFloat("BoxPlaces_rot_w" + i, BoxPlaces[i].rotation.w);

			PlayerPrefs.SetInt("BoxPlaces_Static" + i, (BoxTempB[i].GetComponent<Rigidbody>().isKinematic) ? 1:0);
		}
	}
	
	public void ReStoreBoxes()
	{
		for(int i=0; i<BoxPlaces.Length; i++)
		{
			// Keys that were never written read back as 0, which gives position (0,0,0) and
			// rotation (0,0,0,0).
			BoxPlaces[i].position = new Vector3(PlayerPrefs.GetFloat("BoxPlaces_pos_x" + i), PlayerPrefs.GetFloat("BoxPlaces_pos_y" + i), PlayerPrefs.GetFloat("BoxPlaces_pos_z" + i));

			BoxPlaces[i].rotation = new Quaternion(PlayerPrefs.GetFloat("BoxPlaces_rot_x" + i), PlayerPrefs.GetFloat("BoxPlaces_rot_y" + i), PlayerPrefs.GetFloat("BoxPlaces_rot_z" + i), PlayerPrefs.GetFloat("BoxPlaces_rot_w" + i));

			BoxTempB[i].GetComponent<Rigidbody>().isKinematic = (PlayerPrefs.GetInt("BoxPlaces_Static" + i) == 1) ? true:false;

		}
	}
}

/*
 * In Awake, creates the GeneralManager singleton and gives it the scene's vehicle and bike prefab,
 * so PlayerManager records the start point before Start methods run.
 */
using UnityEngine;

public class Starter : MonoBehaviour {

	public GameObject mGeneralManagerGameObject;
	public GameObject mPlayerVechicleGameObject;
	public GameObject mBikePrefab;

    GeneralManager mGeneralManager;
	// Use this for initialization
	void Awake () {

        mGeneralManager = GeneralManager.getInstance();
        mGeneralManager.setPlayerVechicle(mPlayerVechicleGameObject, mBikePrefab);
	}
}

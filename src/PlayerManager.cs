/*
 * Lazily creates a singleton component on a new PlayerManagerObject and keeps the player's bike in
 * static fields: the vehicle, its prefab and the last respawn point. Respawning finds the
 * vehicle's BikeBody child, stops rigidbody motion on it and its direct children, and moves it to
 * a spawn transform, which becomes the new respawn point. After a crash, reinstantAfterCrash
 * replaces the vehicle with a fresh prefab instance, respawns it at the last point and notifies
 * registered handlers. getInstance returns null once the application is quitting.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public delegate void voidDelegate();
    static voidDelegate mBikeReinstDelegate;

    static GameObject msPlayerManagerGameObject;
    public static GameObject msPlayerVechicleGameObject;
    public GameObject mBikePrefab;
    static Transform mLastRespawnPointTransform;
    static GameObject msBikeBody;
    static bool isApplicationQuit = false;
    /// <summary>
    /// Set by bikeCrashed and cleared at the end of reinstantAfterCrash; while it is set, the
    /// instance respawnBike does nothing.
    /// </summary>
    static bool isBikeCrashed = false;

    public PlayerManager()
    {
    }

    private static PlayerManager msInstance = null;

    public static PlayerManager getInstance()
    {
        // Returning null after quit keeps a new PlayerManagerObject from being created during
        // shutdown.
        if (isApplicationQuit)
        {
            return null;
        }

        if (msInstance == null)
        {
            msPlayerManagerGameObject = new GameObject("PlayerManagerObject");
            msInstance = msPlayerManagerGameObject.AddComponent<PlayerManager>();
        }

        return msInstance;
    }

    public void setPlayerVechicle(GameObject gameObject, GameObject bikePrefab)
    {
        msPlayerVechicleGameObject = gameObject;
        mBikePrefab = bikePrefab;
        // The first respawn point is where the vehicle stands now, kept apart from the vehicle,
        // which a crash destroys.
        mLastRespawnPointTransform = new GameObject("VehicleStartPoint").transform;
        // setPlayerVechicle must run before any respawn, since the respawn point and vehicle are
        // set only here and in reinstantAfterCrash.
        mLastRespawnPointTransform.position = msPlayerVechicleGameObject.transform.position;
        mLastRespawnPointTransform.rotation = msPlayerVechicleGameObject.transform.rotation;
    }

    public void respawnBike()
    {
        if (!isBikeCrashed)
        {
            respawnBike(mLastRespawnPointTransform);
        }
    }

    public static void respawnBike(Transform spawnTransform)
    {
        // Only direct children named exactly BikeBody are found.
        msBikeBody = getBikeBody();

        if (msBikeBody == null)
        {
            Debug.LogError("Bike body is null stop respawning");
            return;
        }
        // zero kinetics
        zeroKinetics();

        // respawn bike
        msBikeBody.transform.position = spawnTransform.position;
        // Storing the spawn transform means a later crash reinstates the bike there. Because
        // TrackSelector passes its spawn points here, the selected track's spawn point becomes the
        // respawn point.
        mLastRespawnPointTransform = spawnTransform;
        msBikeBody.transform.rotation = spawnTransform.rotation;
    }

    private static void zeroKinetics()
    {
        Rigidbody bikeBodyRigidBody = msBikeBody.GetComponent<Rigidbody>();

        if (bikeBodyRigidBody != null)
        {
            // Motion is cleared so the body does not keep its old momentum after being moved.
            bikeBodyRigidBody.velocity = Vector3.zero;
            bikeBodyRigidBody.angularVelocity = Vector3.zero;
        }

        // Only direct children are reset, not deeper descendants.
        foreach (Transform bikeTransform in msBikeBody.transform)
        {
            bikeBodyRigidBody = bikeTransform.GetComponent<Rigidbody>();
            if (bikeBodyRigidBody != null)
            {
                bikeBodyRigidBody.velocity = Vector3.zero;
                bikeBodyRigidBody.angularVelocity = Vector3.zero;
            }
        }
    }

    public void bikeCrashed()
    {
        isBikeCrashed = true;
    }

    public void reinstantAfterCrash()
    {
        if (isApplicationQuit)
        {
            return;
        }

        Camera_Menager.getInstance().DetachOVR();
        foreach (Transform child in msPlayerVechicleGameObject.transform)
        {
            GameObject oldBikePart = child.gameObject;
            // Unity's Destroy takes effect at the end of the frame, so these objects still exist
            // until then.
            Destroy(oldBikePart);
        }

        Destroy(msPlayerVechicleGameObject);
        msPlayerVechicleGameObject = Instantiate(mBikePrefab) as GameObject;

        // With no respawn point, the new bike stays where the prefab places it, and the camera
        // manager is not told.
        if (mLastRespawnPointTransform != null)
        {
            respawnBike(mLastRespawnPointTransform);
            Camera_Menager.getInstance().bikeReinstantiated();
        }
        
        // At least one handler must be registered, since a delegate with no handlers is null.
        mBikeReinstDelegate();
        // Cleared last so that the menu's respawnBike works again for the new bike.
        isBikeCrashed = false;
    }
    
    public static void registerBikeReinstDelegate(voidDelegate inDelegate)
    {
        mBikeReinstDelegate += inDelegate;
    }

    public static void unregisterBikeReinstDelegate(voidDelegate inDelegate)
    {
        mBikeReinstDelegate -= inDelegate;
    }

    static GameObject getBikeBody()
    {
        foreach (Transform child in msPlayerVechicleGameObject.transform)
        {
            if (child.gameObject.name.Equals("BikeBody"))
            {
                return child.gameObject;
            }
        }

        return null;
    }
    
    public void OnApplicationQuit()
    {
        isApplicationQuit = true;
    }
}

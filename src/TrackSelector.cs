/*
 * Keeps the selected track index. setSelectedTrack switches tracks: it turns on the new spawn
 * point's terrain, turns off the old one at frame end, shows the track's highlight texture and
 * respawns the bike there. init must run first, since it copies the spawn points from
 * SpownScriptTemp and the textures from TrackHighLights. The getters return spawn positions and
 * the optional MenuPosition and MenuHelperCamera children that MenuManager uses to place the menu.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Track selector, call <see cref="setSelectedTrack"/> to select a new track.
/// </summary>
public class TrackSelector : MonoBehaviour
{
	private MeshRenderer mMeshRenderer;
	public Transform[] mSpawnPoints;
	public Texture[] mTrackHighlights;
	private int mSelectedTrack;
    Vector3 initialLocalPos;

	public void init (GameObject trackSelectionGameObject, GameObject spawnPointsGameObject, GameObject HighlightGameObject, int lastSelectedTrack)
	{
		mMeshRenderer = trackSelectionGameObject.GetComponent<MeshRenderer> ();
		mSpawnPoints = spawnPointsGameObject.GetComponent<SpownScriptTemp> ().spownPoints;
		mTrackHighlights = HighlightGameObject.GetComponent<TrackHighLights> ().TrackHighlights;
        initLocalPos();
	}

    private void initLocalPos()
    {
        initialLocalPos = mMeshRenderer.transform.localPosition;
    }

	/// <summary>
	/// Sets the track to be selected.
	/// </summary>
	/// <param name="trackId">trackId is the desired track</param>
	public IEnumerator setSelectedTrack (int trackId)
	{
        GameObject terainToActivate = mSpawnPoints[trackId].gameObject.GetComponent<TerrainActivator>().mTerrain;

        // A spawn point whose TerrainActivator has no terrain is ignored, and mSelectedTrack stays
        // unchanged.
        if(terainToActivate == null)
        {
            yield break;
        }

        GameObject terrainToDeactivate = mSpawnPoints[mSelectedTrack].gameObject.GetComponent<TerrainActivator>().mTerrain;

        if(terainToActivate != terrainToDeactivate)
        {
            terainToActivate.SetActive(true);
            if (terrainToDeactivate != null)
            {
                // Waiting until the end of the frame lets the new terrain be active before the old
                // one is hidden.
                yield return new WaitForEndOfFrame();
                terrainToDeactivate.SetActive(false);
            }
        }

		mSelectedTrack = trackId;
		mMeshRenderer.material.SetTexture ("_MainTex", mTrackHighlights [trackId]);

        PlayerManager.respawnBike(mSpawnPoints[mSelectedTrack]);
	}

    public Vector3 getCurrentSpawnPointPos()
    {
        return getSpawnPointPos(mSelectedTrack);
    }

    public Vector3 getSpawnPointPos(int spawnPoint)
    {
        return mSpawnPoints[spawnPoint].transform.position;
    }

    public Transform getSpawnMenuTransform(int trackId)
    {
        return mSpawnPoints[trackId].FindChild("MenuPosition");
    }

    public Transform getCameraMenuTransform(int trackId)
    {
        return mSpawnPoints[trackId].FindChild("MenuHelperCamera");
    }
}

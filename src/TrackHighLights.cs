/*
 * Holds the highlight textures TrackSelector shows, indexed by track id.
 */
using UnityEngine;

public class TrackHighLights : MonoBehaviour
{	
	public Texture[] TrackHighlights;
}

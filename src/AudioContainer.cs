/*
 * Per-layer sound settings for the required AudioSource; whell_front keeps its blend weight in
 * volume and reads the rest.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class AudioContainer : MonoBehaviour {
	[HideInInspector]
	public float volume;
	public float volumeMult = 1f;
	public float pitchShift = 1f;
	public float pitchVariance = 0.5f;
	public float playVelocity = 25F;
}

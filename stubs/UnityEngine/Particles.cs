// Stand-in for Unity 4's UnityEngine (engine not available here): ParticleSystem (no particles; play state and lifetime follow game time).
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool loop = true, playOnAwake = true, enableEmission = true;
		public float duration = 5f, startLifetime = 5f, startSize = 1f, emissionRate = 10f;
		bool playing;
		float started, stopped = float.NegativeInfinity;

		// Plays at once when added with playOnAwake, as a scene object does when it wakes.
		internal override void OnAdded() { if (playOnAwake) Play(); }

		public bool isPlaying { get { return playing && (loop || Time.time - started < duration); } }
		public void Play() { playing = true; started = Time.time; }

		// Alive while playing and until the last particle emitted has lived its lifetime.
		public bool IsAlive()
		{
			if (isPlaying) return true;
			float end = playing ? started + duration : stopped;
			return Time.time - end < startLifetime;
		}
	}
}

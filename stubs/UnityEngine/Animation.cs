// Stand-in for Unity 4's UnityEngine (engine not available here): Animation and its states (nothing moves; what plays is remembered).
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object { }

	public class AnimationState
	{
		public string name;
		public float time;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		// Name of the clip playing, null before any Play; "" when Play() ran without a clip.
		public string playing;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public bool isPlaying { get { return playing != null; } }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}

		public bool Play() { return Play(clip != null ? clip.name : ""); }
		public bool Play(string animation) { playing = animation; this[animation].time = 0f; return true; }
		public void CrossFade(string animation, float fadeLength = 0.3f) { playing = animation; }
	}
}

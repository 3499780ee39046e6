// Stand-in for Unity's legacy Animation: named clips of 1 s that run on deltaTime, no pose.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		public float speed = 1, normalizedTime, length = 1;
		internal bool playing;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>
		/// Unknown names get a new state; Unity returns null.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		public void Play(string name)
		{
			Stop();
			this[name].normalizedTime = 0;
			this[name].playing = true;
		}

		/// <summary>
		/// Cuts without fading; Unity blends over 0.3 s.
		/// </summary>
		public void CrossFade(string name) { Play(name); }

		public bool IsPlaying(string name) { return states.ContainsKey(name) && states[name].playing; }

		public void Stop()
		{
			foreach (AnimationState s in states.Values) s.playing = false;
		}

		internal void Step(float deltaTime)
		{
			foreach (AnimationState s in states.Values)
			{
				if (!s.playing) continue;
				s.normalizedTime += deltaTime * s.speed / s.length;
				if (s.normalizedTime >= 1) { s.normalizedTime = 1; s.playing = false; }
			}
		}
	}
}

// Stand-in for the Unity engine's animation: Animator (Mecanim), AnimatorStateInfo, the legacy Animation with its
// AnimationState and AnimationClip. Nothing moves: the state machine keeps its parameters and
// the current state's time, which runs with the simulated time.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		// a blank placeholder (Resources.Load) lasts one second
		public AnimationClip() { length = 1f; }
		public float length { get; internal set; }
	}

	public struct AnimatorStateInfo
	{
		internal float time;
		// how many times the state has played through; the fraction is the part of the current loop
		public float normalizedTime { get { return time; } }
	}

	public class Animator : Behaviour
	{
		internal readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		float stateTime;
		float since = -1f;
		float m_Speed = 1f;

		// the state starts when it is first looked at; then its time runs while the animator is active and enabled
		void Sync()
		{
			if (since >= 0f && isActiveAndEnabled)
				stateTime += (Time.time - since) * m_Speed;
			since = Time.time;
		}

		public float speed { get { return m_Speed; } set { Sync(); m_Speed = value; } }
		public void SetInteger(string name, int value) { integers[name] = value; }
		public int GetInteger(string name) { int v; return integers.TryGetValue(name, out v) ? v : 0; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			Sync();
			// a state's clips are placeholders of one second
			return new AnimatorStateInfo { time = stateTime };
		}

		public void Play(int stateNameHash) { Sync(); stateTime = 0f; }
		// the current state's time, in seconds
		public void SetTime(double time) { Sync(); stateTime = (float)time; }
		// the old Animator.Stop: Unity 5 made it "enabled = false"
		public void Stop() { Sync(); enabled = false; }
	}

	public sealed class AnimationState
	{
		internal AnimationClip clip;
		internal float start = -1f;

		// a clip plays once: it stops when its length has passed
		internal bool playing { get { return start >= 0f && Time.time - start < clip.length; } }
		public float normalizedTime { get { return playing ? (Time.time - start) / clip.length : 0f; } }
	}

	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip != null)
				states[newName] = new AnimationState { clip = clip };
		}

		// as Unity's default play mode: the other states stop
		public bool Play(string animation)
		{
			AnimationState s;
			if (!enabled || !states.TryGetValue(animation, out s)) return false;
			foreach (AnimationState other in states.Values)
				other.start = -1f;
			s.start = Time.time;
			return true;
		}

		public bool IsPlaying(string name) { AnimationState s; return states.TryGetValue(name, out s) && s.playing; }

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states.Values)
					if (s.playing) return true;
				return false;
			}
		}

		public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }
	}
}

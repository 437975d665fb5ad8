// Stand-in for the Unity engine's audio: AudioClip and AudioSource. No sound is made: a source keeps its settings
// and its play state, and its playback position runs with the simulated time.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		// a blank placeholder (Resources.Load) lasts one second
		public AudioClip() { length = 1f; }
		public float length { get; internal set; }
	}

	public sealed class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_audioClip;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] bool m_Loop;
		[SerializeField] bool m_PlayOnAwake = true;
		[SerializeField] float m_SpatialBlend;
		bool playing, paused;
		float position, since;

		public AudioClip clip { get { return m_audioClip; } set { m_audioClip = value; } }
		// as in Unity, kept within 0..1
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
		public float spatialBlend { get { return m_SpatialBlend; } set { m_SpatialBlend = Mathf.Clamp01(value); } }

		// brings the playback position up to the current time; a clip that is not looped ends after its length
		void Sync()
		{
			if (playing && !paused && m_audioClip != null)
			{
				position += Time.time - since;
				if (position >= m_audioClip.length)
				{
					if (m_Loop && m_audioClip.length > 0f)
						position %= m_audioClip.length;
					else
					{
						playing = false;
						position = 0f;
					}
				}
			}
			since = Time.time;
		}

		// as in Unity: false while paused
		public bool isPlaying { get { Sync(); return playing && !paused; } }
		public float time { get { Sync(); return position; } set { Sync(); position = value; } }

		// restarts a playing clip; a stopped one starts where time was set
		public void Play()
		{
			Sync();
			if (playing && !paused || m_audioClip == null || position >= m_audioClip.length)
				position = 0f;
			playing = m_audioClip != null;
			paused = false;
		}

		public void Stop() { Sync(); playing = paused = false; position = 0f; }
		public void Pause() { Sync(); paused = playing; }
		public void UnPause() { Sync(); paused = false; }

		// a one-shot sound at a point: nothing to hear and nothing the scripts read back
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}
}

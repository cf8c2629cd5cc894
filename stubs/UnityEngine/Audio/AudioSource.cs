// Stand-in for Unity's AudioClip and AudioSource: a source keeps its clip, volume, pitch, loop and play state; nothing is heard and the play position does not move.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// A blank clip lasts one second.
		[SerializeField] private float m_Length = 1f;

		public float length { get { return m_Length; } }
	}

	public class AudioSource : Behaviour
	{
		[SerializeField] private AudioClip m_AudioClip;
		[SerializeField] private float m_Volume = 1f;
		[SerializeField] private float m_Pitch = 1f;
		[SerializeField] private bool m_Loop;
		[SerializeField] private bool m_Mute;
		[SerializeField] private bool m_PlayOnAwake = true;
		private float m_Time;
		private bool playing;
		private bool paused;

		public AudioClip clip { get { return m_AudioClip; } set { m_AudioClip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
		public float time { get { return m_Time; } set { m_Time = value; } }
		public bool isPlaying { get { return playing && !paused; } }

		public void Play()
		{
			if (m_AudioClip == null) return;
			// Playing again restarts; a stopped or paused source goes on from its time.
			if (playing && !paused) m_Time = 0f;
			playing = true;
			paused = false;
		}

		// The delay is not waited for.
		public void PlayDelayed(float delay) { Play(); }

		public void Pause()
		{
			if (playing) paused = true;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
			m_Time = 0f;
		}

		// Play on awake, as Unity does when the source becomes active and enabled.
		private void OnEnable()
		{
			if (m_PlayOnAwake) Play();
		}

		private void OnDisable() { Stop(); }
	}
}

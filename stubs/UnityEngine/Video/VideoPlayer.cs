// Stand-in for Unity's VideoClip and VideoPlayer: a player keeps its clip and play state; nothing is shown.
namespace UnityEngine.Video
{
	public class VideoClip : Object
	{
	}

	public class VideoPlayer : Behaviour
	{
		[SerializeField] private VideoClip m_VideoClip;
		private bool playing;

		public VideoClip clip { get { return m_VideoClip; } set { m_VideoClip = value; } }
		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
	}
}

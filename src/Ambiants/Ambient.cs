/*
 * Keeps one scene-wide set of looping audio clips, a music track plus ambient layers, and drives
 * their volume and pitch from static calls made at game phases. Awake registers the instance and
 * has each Clip add an AudioSource to this object, all starting silent. Every static method
 * returns at once while no instance exists. Each phase method fades the clips between the preset
 * levels held in Sound.
 */
using UnityEngine;
using System.Collections.Generic;
using DesignPatterns;
using Cores.Settings;
using Cores.Datas;
using MovementEffects;

namespace Ambiants
{
	public class Ambient : MonoBehaviour
	{
		/// <summary>
		/// Set by the latest Awake and cleared in OnDestroy; every static call reaches the clips
		/// through it.
		/// </summary>
		private static Ambient instance = null;

		private bool activated = true;

		[SerializeField] private Clip musicClip;
		[SerializeField] private List<Clip> ambiantClips = new List<Clip>();

		/// <summary>
		/// Turns the whole object on or off, then asks each clip to restart. Clip.Activate only
		/// plays clips whose volume is above zero, so clips that are silent stay stopped.
		/// </summary>
		public static void Activate(bool _value)
		{
			if (!instance) {return;}

			instance.activated = _value;
			instance.gameObject.SetActive(_value);

			instance.musicClip.Activate();
			foreach (Clip clip in instance.ambiantClips)
			{
				clip.Activate();
			}
		}
	
		public void Awake()
		{
			Ambient.instance = this;

			// The music plays from the start of its clip, while each ambient layer starts at a
			// random point whenever it becomes audible.
			this.musicClip.Initialize(this, false);
			foreach (Clip clip in this.ambiantClips)
			{
				clip.Initialize(this, true);
			}

			// The object starts enabled only when music is enabled in the settings.
			this.activated = Singleton<Cores.Settings.Manager>.Instance.MusicEnabled;
			Ambient.instance.gameObject.SetActive(this.activated);
		}
	
		public void Update()
		{

		}

		public void OnDestroy()
		{
			Ambient.instance = null;
		}
	
		public static void FadePitch(float _start, float _end, float _time)
		{
			if (!instance) {return;}

			instance.musicClip.FadePitch(_start, _end, _time);
			foreach (Clip clip in instance.ambiantClips)
			{
				clip.FadePitch(_start, _end, _time);
			}
		}

		public static void GameAwake()
		{
			if(!instance){return;}

			// Only the ambient layers fade in here, from silence to the awake level over 2
			// seconds; the music stays at zero until GameStart.
			foreach (Clip clip in instance.ambiantClips)
			{
				clip.FadeVolumeInPercent(0f, Sound.AwakeVolumeAmbiant, 2f);
			}
		}

		public static void GameStart()
		{
			if(!instance){return;}

			instance.musicClip.FadeVolumeInPercent(0f, Sound.GameVolumeMusic, Sound.GameStartFadeMusic);
			foreach (Clip clip in instance.ambiantClips)
			{
				clip.FadeVolumeInPercent(Sound.AwakeVolumeAmbiant, Sound.GameVolumeAmbiant, Sound.GameStartFadeAmbiant);
			}
		}
	
		public static void GameDeath()
		{
			if(!instance){return;}

			instance.musicClip.FadeVolumeInPercent(Sound.GameVolumeMusic, Sound.DeathVolumeMusic, Sound.GameDeathFadeMusic);
			foreach (Clip clip in instance.ambiantClips)
			{
				clip.FadeVolumeInPercent(Sound.GameVolumeAmbiant, Sound.DeathVolumeAmbiant, Sound.GameDeathFadeAmbiant);
			}
		}
	
		public static void GamePause()
		{
			if(!instance){return;}

			instance.musicClip.FadeVolumeInPercent(Sound.GameVolumeMusic, Sound.PauseVolumeMusic, Sound.GamePauseFadeMusic);
			foreach (Clip clip in instance.ambiantClips)
			{
				clip.FadeVolumeInPercent(Sound.GameVolumeAmbiant, Sound.PauseVolumeAmbiant, Sound.GamePauseFadeAmbiant);
			}
		}

		public static void GameResume()
		{
			if(!instance){return;}

			instance.musicClip.FadeVolumeInPercent(Sound.PauseVolumeMusic, Sound.GameVolumeMusic, Sound.GameResumeFadeMusic);
			foreach (Clip clip in instance.ambiantClips)
			{
				clip.FadeVolumeInPercent(Sound.PauseVolumeAmbiant, Sound.GameVolumeAmbiant, Sound.GameResumeFadeAmbiant);
			}
		}
	
		public static void GameStop()
		{
			if(!instance){return;}

			// Ambient layers fade from full to zero, and reaching zero stops each AudioSource; the
			// music is not changed.
			foreach (Clip clip in instance.ambiantClips)
			{
				clip.FadeVolumeInPercent(1f, 0f, Sound.GameStopFadeAmbiant);
			}
		}
	}
}

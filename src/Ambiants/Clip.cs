/*
 * Wraps one AudioClip in a looping AudioSource added to the Ambient object, and fades its volume
 * and pitch frame by frame with Timing coroutines. Initialize must run before any other call,
 * because it creates the source and sets it silent. Every volume change goes through
 * SetVolumeInPercent, which starts playback when the clip rises above zero and stops it at zero.
 */
using UnityEngine;
using DesignPatterns;
using Cores.Settings;
using MovementEffects;
using System.Collections.Generic;
using System;

namespace Ambiants
{
	[System.Serializable]
	public class Clip
	{
		private bool activate;

		[SerializeField] private AudioClip audioClip;
		/// <summary>
		/// Maximum level in percent; a fade percent of 1 maps to volume / 100 on the source.
		/// </summary>
		[SerializeField, Range(0, 100)] private int volume = 100;

		private AudioSource audioSource;
		private Ambient ambiant;

		private int volumeBuffer = 100;
		private float volumePercent = 1;
		private bool randomTime;

		private CoroutineHandle coroutineHandleFadeVolume;
		private CoroutineHandle coroutineHandleFadePitch;

		public void Initialize(Ambient _ambient, bool _randomTime)
		{
			this.ambiant = _ambient;
			this.randomTime = _randomTime;

			this.audioSource = this.ambiant.gameObject.AddComponent<AudioSource>();
			this.audioSource.clip = this.audioClip;
			this.audioSource.volume = 0f;
			this.volumePercent = 0f;
			this.audioSource.playOnAwake = false;
			this.audioSource.loop = true;
			
			this.activate = false;
		}

		public void Activate()
		{
			if (this.activate)
			{
				if (this.randomTime) {this.audioSource.time = UnityEngine.Random.Range(0, this.audioClip.length);}
				this.audioSource.Play();
			}
		}

		public void SetVolumeInPercent(float _percent)
		{
			this.volumePercent = _percent;
			// Example: volume 80 and percent 0.5 give an AudioSource volume of 0.4.
			this.audioSource.volume = Mathf.Lerp(0, this.volume / 100f, _percent);

			// At zero or below the source stops and the flag clears; the first positive percent
			// after that starts it again, at a random time for ambient clips.
			if (_percent <= 0)
			{
				this.activate = false;
				this.audioSource.Stop();
			} else if (!this.activate) {
				this.activate = true;
				if (this.randomTime) {this.audioSource.time = UnityEngine.Random.Range(0, this.audioClip.length);}
				this.audioSource.Play();
			}
		}

		public void FadeVolumeInPercent(float _start, float _end, float _time, System.Action _callback = null)
		{
			// Stops the previous volume fade first, so only the newest fade writes the volume.
			Timing.KillCoroutines(this.coroutineHandleFadeVolume);
			this.coroutineHandleFadeVolume = Timing.RunCoroutine(this.FadeVolumeInPercentCoroutine(_start, _end, _time, _callback));
		}

		private IEnumerator<float> FadeVolumeInPercentCoroutine(float _start, float _end, float _time, System.Action _callback = null)
		{
			float timeBuffer = _time;
			while (_time > 0)
			{
				// The ratio runs from 1 down to 0, so the value moves from _start to _end.
				// Example: start 0, end 1, time 2; with 1.5 seconds left the ratio is 0.75 and the
				// percent is 0.25.
				this.SetVolumeInPercent(Mathf.Lerp(_end, _start, _time / timeBuffer));
				_time -= Time.deltaTime;
			
				yield return Timing.WaitForOneFrame; // wait 1 frame
			}

			// The loop stops before the ratio reaches 0, so the exact end value is set here; a
			// time of zero or less skips the loop and lands here at once.
			this.SetVolumeInPercent(_end);

			if (_callback != null)
			{
				_callback();
			}
		}

		public void FadePitch(float _start, float _end, float _time, System.Action _callback = null)
		{
			Timing.KillCoroutines(this.coroutineHandleFadePitch);
			this.coroutineHandleFadePitch = Timing.RunCoroutine(this.FadePitchCoroutine(_start, _end, _time, _callback));
		}

		private IEnumerator<float> FadePitchCoroutine(float _start, float _end, float _time, System.Action _callback = null)
		{
			float timeBuffer = _time;
			while (_time > 0)
			{
				// Same interpolation as the volume fade, written straight to the pitch.
				this.audioSource.pitch = Mathf.Lerp(_end, _start, _time / timeBuffer);
				_time -= Time.deltaTime;
			
				yield return Timing.WaitForOneFrame; // wait 1 frame
			}

			this.audioSource.pitch = _end;

			if (_callback != null)
			{
				_callback();
			}
		}
	}
}

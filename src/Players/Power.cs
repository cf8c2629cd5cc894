/*
 * Runs a player power through ready, active and reloading phases each frame while the game is
 * running, triggered by the controller's power input. Update calls the subclass hooks
 * ActivatePower, UpdatePower, DeactivatePower and ResetPower across frames, passing callbacks that
 * play the matching sounds when sound is enabled. PowerPercent falls from 1 to 0 while active and
 * rises back to 1 while reloading, timed with Time.CurrentPlayReal. On death, a started power is
 * reset at once and its loop sound stopped.
 */
using Cores;
using Cores.Games;
using Cores.Settings;
using Controlers;
using MovementEffects;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using Time = Cores.Games.Time;

namespace Players {
	public abstract class Power : MonoBehaviour {
		protected Game game;
		private Cores.Settings.Manager settingsManager;
		private Controler controler;

		[Header("Durations")]
		[SerializeField] private float powerDuration;
		[SerializeField] private float powerReloadDuration;
		private float powerActivateTime;
		private float powerDeactivateTime;
		private bool powerStarted;
		private bool powerEnded;
		/// <summary>
		/// Starts at 1 so the power reads as fully charged before its first use.
		/// </summary>
		private float powerPercent = 1;
		public float PowerPercent { get { return powerPercent; } }

		[Header("Audios")]
		[SerializeField] private AudioClip audioClipActivate;
		private AudioSource audioSourceActivate;

		[SerializeField] private AudioClip audioClipLoop;
		private AudioSource audioSourceLoop;
		[SerializeField] private float audioLoopFadeDuration = 0.5f;

		[SerializeField] private AudioClip audioClipDeactivate;
		private AudioSource audioSourceDeactivate;

		[SerializeField] private AudioClip audioClipReset;
		private AudioSource audioSourceReset;

		/// <summary>
		/// Kept so that a new fade can kill the one still running.
		/// </summary>
		private MovementEffects.CoroutineHandle coroutineHandleFadeLoop;

		[Header("Help Clip")]
		[SerializeField] private VideoClip helpClip;
		public VideoClip HelpClip { get { return helpClip; } }


		public void Awake() {

			// setup Singletons
			settingsManager = Cores.Settings.Manager.Instance;
			game = Game.Instance;
			controler = Controler.Instance;

			// setup audio sources
			if (audioClipActivate) {
				// One AudioSource per assigned clip; a clip left empty leaves its source null,
				// which every later use checks.
				audioSourceActivate = gameObject.AddComponent<AudioSource>();
				audioSourceActivate.clip = audioClipActivate;
				audioSourceActivate.playOnAwake = false;
			}

			if (audioClipLoop) {
				audioSourceLoop = gameObject.AddComponent<AudioSource>();
				audioSourceLoop.clip = audioClipLoop;
				audioSourceLoop.loop = true;
				audioSourceLoop.playOnAwake = false;
			}

			if (audioClipDeactivate) {
				audioSourceDeactivate = gameObject.AddComponent<AudioSource>();
				audioSourceDeactivate.clip = audioClipDeactivate;
				audioSourceDeactivate.playOnAwake = false;
			}

			if (audioClipReset) {
				audioSourceReset = gameObject.AddComponent<AudioSource>();
				audioSourceReset.clip = audioClipReset;
				audioSourceReset.playOnAwake = false;
			}
		}

		public void Update() {

			// running state
			if (game.OnStateRun) {

				if (controler.CharacterPower()) {

					// Holding the input does not retrigger, since powerStarted stays true through
					// both the active and the reload phase.
					if (!powerStarted) {
						ActivatePower(delegate () {
							if (settingsManager.SoundEnabled) {
								if (audioSourceActivate != null) { audioSourceActivate.Play(); }
								if (audioSourceLoop != null) {
									FadeLoop(0f, 1f, audioLoopFadeDuration);
									audioSourceLoop.Play();
								}
							}
						});
						powerStarted = true;
						powerActivateTime = Time.CurrentPlayReal;
					}
				}

				if (powerStarted && !powerEnded) {
					UpdatePower();
					// Example: with powerDuration 4, one second after activation gives 1 - 1/4 =
					// 0.75.
					powerPercent = 1 - (Time.CurrentPlayReal - powerActivateTime) / powerDuration;
					if (powerPercent <= 0) {
						powerPercent = 0;
						DeactivatePower(delegate () {
							if (settingsManager.SoundEnabled) {
								if (audioSourceDeactivate != null) { audioSourceDeactivate.Play(); }
								if (audioSourceLoop != null) {
									FadeLoop(1f, 0f, audioLoopFadeDuration, delegate () {
										// Runs only once the fade has reached zero volume, so the
										// loop goes silent before it stops.
										audioSourceLoop.Stop();
									});
								}
							}
						});
						powerEnded = true;
						powerDeactivateTime = Time.CurrentPlayReal;
					}
				}

				if (powerStarted && powerEnded) {
					// Example: with powerReloadDuration 2, half a second after deactivation gives
					// 0.5 / 2 = 0.25.
					powerPercent = (Time.CurrentPlayReal - powerDeactivateTime) / powerReloadDuration;
					if (powerPercent >= 1) {
						powerPercent = 1;
						ResetPower(delegate () {
							if (audioSourceReset != null && settingsManager.SoundEnabled) { audioSourceReset.Play(); }
						});
						powerStarted = false;
						powerEnded = false;
					}
				}
			}

			// death state
			if (game.OnStateDeath) {
				// A power that was never started needs no reset; DeathResetPower gets no callback,
				// so no sound plays here.
				if (powerStarted) {
					powerPercent = 1;
					DeathResetPower();
					powerStarted = false;
					powerEnded = false;
					if (audioSourceLoop != null) {
						audioSourceLoop.Stop();
					}
				}
			}
		}

		public void FadeLoop(float _start, float _end, float _time, Action _callback = null) {
			// Killing the previous fade keeps two coroutines from writing the loop volume at once.
			Timing.KillCoroutines(coroutineHandleFadeLoop);
			coroutineHandleFadeLoop = Timing.RunCoroutine(FadeLoopCoroutine(_start, _end, _time, _callback));
		}

		IEnumerator<float> FadeLoopCoroutine(float _start, float _end, float _time, Action _callback = null) {
			float timeBuffer = _time;
			// Lerps by the remaining fraction, so volume starts at _start and moves toward _end.
			// Example: fading 1 to 0 over 0.5 s, after 0.25 s the volume is 0.5. A _time of zero
			// or less skips the loop and sets _end directly.
			while (_time > 0) {
				audioSourceLoop.volume = Mathf.Lerp(_end, _start, _time / timeBuffer);
				_time -= UnityEngine.Time.deltaTime;
				yield return Timing.WaitForOneFrame;
			}
			audioSourceLoop.volume = _end;
			if (_callback != null) {
				_callback();
			}
		}

		/// <summary>
		/// Subclasses must invoke the callback for the sounds to play.
		/// </summary>
		public abstract void ActivatePower(Action _callback = null);
		public abstract void DeactivatePower(Action _callback = null);
		public abstract void ResetPower(Action _callback = null);
		public abstract void DeathResetPower(Action _callback = null);
		public abstract void UpdatePower();
	}
}

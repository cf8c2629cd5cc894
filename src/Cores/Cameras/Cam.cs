/*
 * Places and orients the camera around a planet every LateUpdate, using a pose chosen by the
 * current mode and sized from the current universe's planet radius. Each GoTo/Leave method records
 * the current transform and a fade time, then switches mode. LateUpdate counts that fade down and
 * slerps from the recorded pose toward the new mode's target, so a fade of zero jumps straight to
 * the target. Update re-reads the universe and player each frame, and LateUpdate does nothing
 * until both exist. Shake requests only set fields that ApplyShake reads as the last step before
 * the transform is written.
 */
using UnityEngine;
using DesignPatterns;
using SmartEditors;

using Cores;
using Games = Cores.Games;
using Controlers;
using Universes;
using Players;
using Cores.Settings;

namespace Cores.Cameras
{
	[ExecuteInEditMode]
	[Singleton(true, "Cores/Cam")]
	public class Cam : Singleton<Cam>
	{
		//MODE CREDITS
		private float fadeTimeCredits = 0f;
		/// <summary>
		/// Each *Buffer field keeps the starting fade time, so the countdown divided by it gives a
		/// weight falling from 1 to 0; with a 2 s fade, after 0.5 s the weight is 0.75.
		/// </summary>
		private float fadeTimeCreditsBuffer = 0f;
		private Vector3 cameraPostionStartCredits = Vector3.zero;
		private Vector3 cameraForwardStartCredits = Vector3.zero;

		//MODE LEAVECREDITS
		private float fadeTimeLeaveCredits = 0f;
		private float fadeTimeLeaveCreditsBuffer = 0f;
		private Vector3 cameraPostionStartLeaveCredits = Vector3.zero;

		//MODE FOLLOWPLAYER
		private float fadeTimeFollowPlayer = 0f;
		private float fadeTimeFollowPlayerBuffer = 0f;
		/// <summary>
		/// These snapshots hold the camera and player pose at the moment FollowPlayer was entered,
		/// so the old camera-to-player offset can be carried along while the player keeps moving
		/// during the fade.
		/// </summary>
		private Vector3 cameraPostionStartFollowPlayer = Vector3.zero;
		private Vector3 cameraUpStartFollowPlayer = Vector3.zero;
		private Vector3 playerPostionStartFollowPlayer = Vector3.zero;
		private Vector3 playerUpStartFollowPlayer = Vector3.zero;

		//MODE DEATH
		private float fadeTimeDeath = 0f;
		private float fadeTimeDeathBuffer = 0f;
		private Vector3 cameraPostionStartDeath = Vector3.zero;
		private Vector3 cameraUpStartDeath = Vector3.zero;
		/// <summary>
		/// Holds +1 or -1 and sets which way the horizontal angle turns while auto-rotating.
		/// </summary>
		private int deathRotationDirection = 1;

		private Controler controler;
		private Universe universe;
		private Player player;
		private Camera camera;
		private Modes mode = Modes.FollowPlayer;

		//SPECIALS FACTORS
		[SerializeField] private Vector2 marginFactor = Vector2.one;
		/// <summary>
		/// Moves the look point ahead of the player along its forward vector, as a fraction of the
		/// planet radius.
		/// </summary>
		[SerializeField] private float playerOffset = 0.1f;

		//OPTION
		[SerializeField] private float rotationAroundPlanetFactor = 100f;
		[SerializeField] private float rotationAxePlanetFactor = 100f;

		//MODE DEATH SETTINGS
		[SerializeField] private float deathZoomStart = 15f;
		[SerializeField] private float deathZoomFactor = 2f;
		[SerializeField] private Vector2 deathZoomRange = new Vector2(5f, 30f);

		[SerializeField] [Range(-90f, 90f)] private float deathVerticalAngleStart = -25f;
		[SerializeField] private Vector2 deathVerticalAngleRange = new Vector2(-80f, 10f);

		/// <summary>
		/// Raises the death-mode look target above the player along its up vector, in world units.
		/// </summary>
		[SerializeField] private float deathHorizonPosition = 0.25f;

		private float deathZoom = 0f;
		private float deathVerticalAngle = 0f;
		private float deathHorizontalAngle = 0f;

		/// <summary>
		/// deathRotationSpeed is added to the horizontal angle once per frame without deltaTime, so
		/// it acts as degrees per frame and eases toward this maximum.
		/// </summary>
		[SerializeField] private float deathRotationSpeedMax = 0.25f;
		[SerializeField] private float deathRotationSpeedFade = 0.1f;
		/// <summary>
		/// Seconds without horizontal input before auto-rotation starts again in the death modes.
		/// </summary>
		[SerializeField] private float timeAutoRotation = 10f;

		private float deathRotationSpeed = 0f;

		private bool autoRotation = false;
		private float lastRotateAroundPlanet = 0f;

		//MODE SHAKE
		private bool shakeInstant = false;
		private bool shakeLongRun = false;
		private float shakeAmount = 0f;
		private float shakeDuration = 0f;
		private float shakeStart = 0f;
		private float shakeSmooth = 0f;

		//GET
		public Modes Mode
		{
			get
			{
				return mode;
			}
		}

		public Camera Camera
		{
			get
			{
				return camera;
			}
		}

		//UNITY METHODS
		public void Awake()
		{
			base.Awake();

			OnlyOn.Play
			(
				delegate
				{
					controler = Controler.Instance;

					camera = GetComponent<Camera>();
				}
			);
		}

		public void Start()
		{
			OnlyOn.Play
			(
				delegate
				{
					Manager settingsManager = Manager.Instance;

					settingsManager.Upscaling.Apply();
				}
			);
		}

		public void Update()
		{
			// Re-read every frame so the camera notices a universe or player that appears or goes
			// away later; while either is null, LateUpdate leaves the transform untouched.
			universe = Universe.Instance;
			player = Player.Instance;
		}

		public void LateUpdate()
		{
			if (universe != null && player != null)
			{
				float cameraAspect = (float)Screen.width / (float)Screen.height;

				// Dividing by aspect lets wide screens use the height limit. Example: radius 10,
				// margin (1,1), aspect 16/9 gives width 5.625 and height 10, so size is 10. At
				// aspect 0.5 the width becomes 20 and wins.
				float tempWidth = universe.PlanetRadius * marginFactor.x / cameraAspect;
				float tempHeight = universe.PlanetRadius * marginFactor.y;

				float tempSize = tempHeight;
				if (tempWidth > tempHeight)
				{
					tempSize = tempWidth;
				}

				// Distance at which tempSize fills half the vertical field of view. With fov 60,
				// tan 30° is about 0.577, so size 10 gives about 17.3.
				float tempDistance = tempSize / Mathf.Tan(camera.fieldOfView / 2.0f * Mathf.Deg2Rad);

				Vector3 cameraPostion = Vector3.zero;
				Quaternion cameraRotation = Quaternion.identity;

				// Starts as the camera position and each mode overwrites it. PicturePause never
				// reads it, and the death modes reuse it as a direction.
				Vector3 playerPosition = transform.position;

				switch (mode)
				{
					case Modes.Credits:
						// Credits puts the camera 2×size behind the player and 0.75×size above it,
						// looking along the player's forward vector.
						cameraPostion = -player.transform.forward * tempSize * 2f + player.transform.up * tempSize * 0.75f;
						cameraRotation = Quaternion.LookRotation(player.transform.forward, player.transform.up);

						fadeTimeCredits -= Time.deltaTime;

						if (fadeTimeCredits > 0f)
						{
							float myFade = fadeTimeCredits / fadeTimeCreditsBuffer;

							cameraPostion = Vector3.Slerp(cameraPostion, cameraPostionStartCredits, myFade);
							// The up vector fades from the player's forward, which FollowPlayer
							// uses as up, to the player's up.
							cameraRotation = Quaternion.LookRotation(Vector3.Slerp(player.transform.forward, cameraForwardStartCredits, myFade), Vector3.Slerp(player.transform.up, player.transform.forward, myFade));
						}
						break;
					case Modes.FollowPlayer:
						playerPosition = player.transform.position + player.transform.forward * universe.PlanetRadius * playerOffset;
						Vector3 upVector = player.transform.forward;

						// The camera sits on the ray from the world origin through the look point,
						// at tempDistance, so it always looks down at the planet centre.
						cameraPostion = playerPosition.normalized * tempDistance;

						fadeTimeFollowPlayer -= Time.deltaTime;

						if (fadeTimeFollowPlayer > 0f)
						{
							float fade = fadeTimeFollowPlayer / fadeTimeFollowPlayerBuffer;

							// Rotates the old camera-to-player offset by how much the player's up
							// has turned since the switch, slerps toward it, then renormalizes so
							// the camera stays at tempDistance.
							cameraPostion = Vector3.Slerp(cameraPostion, player.transform.position + Quaternion.FromToRotation(playerUpStartFollowPlayer, player.transform.up) * (cameraPostionStartFollowPlayer - playerPostionStartFollowPlayer), fade).normalized * tempDistance;

							upVector = Vector3.Slerp(upVector, cameraUpStartFollowPlayer, fade);
						}

						cameraRotation = Quaternion.LookRotation(-cameraPostion, upVector);

						// The leave-credits fade is applied on top of the follow fade. Both
						// counters keep going negative after they end, which simply turns the
						// blend off.
						fadeTimeLeaveCredits -= Time.deltaTime;

						if (fadeTimeLeaveCredits > 0f)
						{
							float myFade = fadeTimeLeaveCredits / fadeTimeLeaveCreditsBuffer;

							cameraPostion = Vector3.Slerp(cameraPostion, cameraPostionStartLeaveCredits, myFade);

							// Cubing the weight makes the look direction leave player.forward
							// quickly: at weight 0.5 only 0.125 of the way remains toward forward.
							cameraRotation = Quaternion.LookRotation(Vector3.Slerp(-cameraPostion, player.transform.forward, Mathf.Pow(myFade, 3f)), Vector3.Slerp(player.transform.forward, player.transform.up, myFade));
						}
						break;
					case Modes.PicturePause:
						Quaternion cameraRotationAround = Quaternion.identity;

						Vector2 rotationAround = Vector2.zero;
						float rotationAxe = 0f;

						// Input is read as rotation about the camera's current axes, scaled by the
						// frame time.
						rotationAround = controler.RotateAroundPlanet() * rotationAroundPlanetFactor * Time.deltaTime;
						rotationAxe = controler.RotateAxePlanet() * rotationAxePlanetFactor * Time.deltaTime;

						// Roll about forward, pitch about right and yaw about -up are applied to
						// both position and rotation, so the camera orbits the origin while
						// keeping its view toward it.
						cameraRotationAround = Quaternion.AngleAxis(rotationAxe, transform.forward) * Quaternion.AngleAxis(rotationAround.y, transform.right) * Quaternion.AngleAxis(rotationAround.x, -transform.up);

						cameraPostion = cameraRotationAround * transform.position;

						// Renormalized every frame, so a screen resize changes the orbit radius
						// even when there is no input.
						cameraPostion = cameraPostion.normalized * tempDistance;

						cameraRotation = cameraRotationAround * transform.rotation;
						break;
					case Modes.PictureDeath:
					case Modes.Death:
					case Modes.PictureAutoDeath:
						if (player != null)
						{
							Vector2 rotation = Vector2.zero;

							// Input counts only after the death fade has ended and only in
							// PictureDeath. Death and PictureAutoDeath get zero here, so the angle
							// can only change by auto-rotation.
							if (fadeTimeDeath < 0f)
							{
								if (mode == Modes.PictureDeath)
								{
									rotation = controler.RotateAroundPlanet() * rotationAroundPlanetFactor * Time.deltaTime;
								}
							}

							deathVerticalAngle = deathVerticalAngle - rotation.y;
							deathVerticalAngle = Mathf.Clamp(deathVerticalAngle, deathVerticalAngleRange.x, deathVerticalAngleRange.y);

							// Any input above 0.1 stops auto-rotation. Because the angle is
							// reduced by rotation.x, the direction is set to the sign that keeps
							// turning the same way once auto-rotation resumes.
							if (Mathf.Abs(rotation.x) > 0.1f)
							{
								autoRotation = false;

								lastRotateAroundPlanet = Time.time;

								if (rotation.x > 0.0f)
								{
									deathRotationDirection = -1;
								}
								else
								{
									deathRotationDirection = 1;
								}
							}
							else
							{
								// After timeAutoRotation seconds without input, auto-rotation
								// restarts from speed 0 and eases back up.
								if (!autoRotation && Time.time - lastRotateAroundPlanet > timeAutoRotation)
								{
									autoRotation = true;

									deathRotationSpeed = 0f;
								}
							}

							if (autoRotation)
							{
								deathRotationSpeed = Mathf.Lerp(deathRotationSpeed, deathRotationSpeedMax, Time.deltaTime * deathRotationSpeedFade);

								deathHorizontalAngle += deathRotationDirection * deathRotationSpeed;
							}
							else
							{
								deathHorizontalAngle = deathHorizontalAngle - rotation.x;
							}

							// Reused as the direction from the player to the camera: the player's
							// forward, tilted by the vertical angle about its right axis, then
							// turned by the horizontal angle about its up axis.
							playerPosition = Quaternion.AngleAxis(deathHorizontalAngle, player.transform.up) * Quaternion.AngleAxis(deathVerticalAngle, player.transform.right) * player.transform.forward;

							Vector3 upVectorDeath = player.transform.up;
							cameraPostion = player.transform.position;

							if (fadeTimeDeath < 0f)
							{
								switch (mode)
								{
									case Modes.PictureAutoDeath:
										break;
									case Modes.PictureDeath:
										// Zoom changes in proportion to itself. With zoom 15,
										// input 1, factor 2 and dt 0.02 it becomes 14.4, then is
										// clamped to the range.
										deathZoom = deathZoom - deathZoom * controler.ZoomAroundPlanet() * deathZoomFactor * Time.deltaTime;
										deathZoom = Mathf.Clamp(deathZoom, deathZoomRange.x, deathZoomRange.y);
										break;
								}
							}

							fadeTimeDeath -= Time.deltaTime;
							if (fadeTimeDeath > 0f)
							{
								float myFade = fadeTimeDeath / fadeTimeDeathBuffer;

								// During the fade, the direction slerps from the recorded camera
								// position and the distance lerps from the planet-framing distance
								// to deathZoom, both measured from the player.
								cameraPostion = cameraPostion + Vector3.Slerp(playerPosition, cameraPostionStartDeath, myFade).normalized * Mathf.Lerp(deathZoom, tempDistance, myFade);

								upVectorDeath = Vector3.Slerp(upVectorDeath, cameraUpStartDeath, myFade);
							}
							else
							{
								cameraPostion = cameraPostion + playerPosition.normalized * deathZoom;
							}

							cameraRotation = Quaternion.LookRotation(player.transform.position + player.transform.up * deathHorizonPosition - cameraPostion, upVectorDeath);
						}
						break;
				}

				// Shake changes only the rotation, after every mode has chosen its pose.
				cameraRotation = ApplyShake(cameraRotation);

				transform.position = cameraPostion;
				transform.rotation = cameraRotation;
			}
		}

		//MODE CREDITS
		public void GoToModeCredits(float _fadeTime = 0f)
		{
			fadeTimeCredits = _fadeTime;
			fadeTimeCreditsBuffer = _fadeTime;
			// The recorded start pose is what LateUpdate blends away from while the credits fade
			// runs.
			cameraPostionStartCredits = transform.position;
			cameraForwardStartCredits = transform.forward;

			mode = Modes.Credits;
		}
		public void LeaveModeCredits(float _fadeTime = 0f)
		{
			// Switches back to FollowPlayer without resetting the follow fade, so the blend comes
			// from the leave-credits fade unless a follow fade is still running.
			fadeTimeLeaveCredits = _fadeTime;
			fadeTimeLeaveCreditsBuffer = _fadeTime;
			cameraPostionStartLeaveCredits = transform.position;

			mode = Modes.FollowPlayer;
		}

		//MODE FOLLOWPLAYER
		public void GoToModeFollowPlayer(float _fadeTime = 0f)
		{
			fadeTimeFollowPlayer = _fadeTime;
			fadeTimeFollowPlayerBuffer = _fadeTime;
			cameraPostionStartFollowPlayer = transform.position;
			cameraUpStartFollowPlayer = transform.up;

			// With no player, the previous player snapshot is kept and used in the follow blend.
			if (player != null)
			{
				playerPostionStartFollowPlayer = player.transform.position;
				playerUpStartFollowPlayer = player.transform.up;
			}

			mode = Modes.FollowPlayer;
		}

		//MODE PICTURE PAUSE
		public void GoToModePause()
		{
			mode = Modes.PicturePause;
		}

		//MODE PICTURE DEATH
		public void GoToModePictureDeath()
		{
			mode = Modes.PictureDeath;
		}

		//MODE PICTURE AUTO DEATH
		public void GoToModePictureAutoDeath()
		{
			// Auto-rotation is off and the idle timer is reset, so rotation begins after
			// timeAutoRotation seconds; this mode takes no input, so it always starts then, at a
			// random ±45° heading.
			autoRotation = false;
			lastRotateAroundPlanet = Time.time;

			mode = Modes.PictureAutoDeath;

			if (Random.value > 0.5f)
			{
				deathHorizontalAngle = -45f;
			}
			else
			{
				deathHorizontalAngle = 45f;
			}
		}

		public void LeaveModePictureDeath()
		{
			// Returns to Death with auto-rotation on at once, keeping the current angles and zoom.
			autoRotation = true;

			mode = Modes.Death;
		}

		//MODE DEATH
		public void GoToModeDeath(float _fadeTime = 0f, float _bufferAngle = 0f)
		{
			fadeTimeDeath = _fadeTime;
			fadeTimeDeathBuffer = _fadeTime;
			cameraPostionStartDeath = transform.position;
			cameraUpStartDeath = transform.up;
			deathRotationDirection = 1;

			deathVerticalAngle = deathVerticalAngleStart;
			deathZoom = deathZoomStart;

			// The sign of the player's RotationControl sets the turn direction. Zero picks one at
			// random, a negative value gives -1, and a positive value keeps +1.
			if (player.RotationControl == 0f)
			{
				if (Random.Range(0f, 1f) > 0.5f)
				{
					deathRotationDirection = -1;
				}
			}
			else if (player.RotationControl < 0f)
			{
				deathRotationDirection = -1;
			}

			autoRotation = true;

			// The heading starts on the far side of zero so auto-rotation sweeps back through it:
			// direction 1 and buffer 30 start at -30 and move upward.
			deathHorizontalAngle = -(deathRotationDirection * _bufferAngle);
			deathRotationSpeed = 0f;

			mode = Modes.Death;
		}

		//MODE SHAKE
		public void ShakeInstant(float _shakeAmount, float _shakeDuration, float _shakeSmooth)
		{
			// A new instant shake replaces any running one and restarts its clock from
			// Games.Time.Current.
			shakeInstant = true;
			shakeAmount = _shakeAmount;
			shakeDuration = _shakeDuration;
			shakeStart = Games.Time.Current;
			shakeSmooth = _shakeSmooth;
		}

		public void ShakeLongRun(float _shakeAmount, float _shakeSmooth)
		{
			// Long-run shake has no duration and runs until ShakeLongRunDisable. While an instant
			// shake is active, ApplyShake uses the instant one instead.
			shakeLongRun = true;
			shakeAmount = _shakeAmount;
			shakeSmooth = _shakeSmooth;
		}

		public void ShakeLongRunDisable()
		{
			shakeLongRun = false;
		}

		private Quaternion ApplyShake(Quaternion _rotation)
		{
			if (shakeInstant)
			{
				// remaining falls from 1 to 0 over shakeDuration; a zero duration gives an infinite
				// or NaN value.
				float remaining = 1f - ((Games.Time.Current - shakeStart) / shakeDuration);
				if (remaining < 0f)
				{
					shakeInstant = false;
				}
				else
				{
					// Amplitude falls off with the square of the remaining time: halfway through,
					// remaining is 0.5 and the amplitude is a quarter.
					float shakeAmountProgress = shakeAmount * Mathf.Pow(remaining, 2);

					Vector3 shakeEuler = Random.insideUnitSphere * shakeAmountProgress;

					// The blend weight is Delta × shakeSmooth, and Quaternion.Lerp clamps it at 1,
					// so a small smooth value applies only part of each random offset.
					return Quaternion.Lerp(_rotation, _rotation * Quaternion.Euler(shakeEuler), Games.Time.Delta * shakeSmooth);
				}
			}
			else if (shakeLongRun)
			{
				Vector3 shakeEuler = Random.insideUnitSphere * shakeAmount;

				return Quaternion.Lerp(_rotation, _rotation * Quaternion.Euler(shakeEuler), Games.Time.Delta * shakeSmooth);
			}

			return _rotation;
		}

		//STRUCTURE
		public enum Modes : int
		{
			FollowPlayer,
			PicturePause,
			Death,
			PictureDeath,
            PictureAutoDeath,
            Credits
		}
	}
}

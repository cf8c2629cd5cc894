/*
 * Drives a photo menu opened from either pause or death. Start picks the mode from the game state
 * and frames the polaroid watermark for it. Update sends the back button to ButtonBack unless an
 * automatic picture is running. TakePicture chains timed steps on a Stack: flash, watermark, an
 * asynchronous screenshot, the result, native sharing, then closing animations and freeing the
 * texture. AutoPicture and ButtonScreenshot both run that sequence, and ButtonBack either resumes
 * the game or swaps this menu for the death and score menus.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MenuBuilders;
using UnityEngine.UI;
using Cores;
using Cores.Cameras;
using Cores.Saves;
using Controlers;
using Utils;
using SmartScreenShots;
using SmartLanguages;
using SmartUpscalings;
using DevTools;
using Stacks;
using Stacks.Tasks;
using UnityEngine.Video;
using DesignPatterns;

namespace Menus
{
	public class Picture : Menu
	{
		#region Enum
		private enum Types
		{
			Pause,
			Death
		}
		#endregion

		#region Variable
		[SerializeField]
		private Uis.Components.WatermarkPicture watermarkPicture;
		[SerializeField]
		private RawImage resultImage;

		private Cores.Game game;

		/// <summary>
		/// Left at its default, Pause, when the game is in neither the pause state nor the death
		/// state.
		/// </summary>
		private Types type;
		/// <summary>
		/// Set only by AutoPicture; while it is true, Update ignores the back button so the
		/// automatic sequence is not cut short.
		/// </summary>
		private bool autoPicture;

		[SerializeField]
		private GameObject interfaceMenu;
		#endregion

		#region GameLoop
		public void Awake()
		{
			base.Awake();
			this.game = Singleton<Cores.Game>.Instance;
		}
		public void Start()
		{
			// Pause is tested first, so if both states report true the menu behaves as the pause
			// picture.
			if(this.game.OnStatePause)
				this.type = Types.Pause;
			else if(this.game.OnStateDeath)
				this.type = Types.Death;

			Analytic.SharePictureOpenEvent();

			switch(this.type)
			{
			case Types.Pause:
				this.watermarkPicture.PolaroidPause();
				this.watermarkPicture.Disable();
				break;
			case Types.Death:
				Singleton<Cam>.Instance.GoToModePictureDeath();
				int score = Singleton<Cores.Game>.Instance.Score;
				// Best score of the current universe for the current difficulty; the comparison
				// below counts a tie as a best, e.g. score 12 against top 12 passes true.
				int topScore = Universe.GetUniverseBestScore(Singleton<Core>.Instance.CurrentUniverse.UniversData.Number, this.game.HardMode);
				this.watermarkPicture.PolaroidDeath(score, score >= topScore);
				// The watermark is prepared but hidden; TakePicture shows it only around the
				// capture.
				this.watermarkPicture.Disable();
				break;
			}
		}
		public void Update()
		{
			if(Singleton<Controler>.Instance.ButtonBack() && !this.autoPicture)
				ButtonBack();
		}
		#endregion

		#region Takepicture
		private void TakePicture(Action _callback=null)
		{
			Stack stack = new Stack();
			// The tasks added with true are the ones whose completion is signalled later through
			// stack.EndTask, as the screenshot callback does; tasks added with false finish
			// inline.
			stack.AddTask(new Task.Method(() =>
			{
				this.animator.SetTrigger("Flash");
				this.animator.SetBool("Picture", true);
				// Upscaling stays off from the flash until the share step turns it back on.
				SmartUpscaling.Disable();
			}), false);

			stack.AddWait(0.1f);
			stack.AddTask(new Task.Method(() =>
			{
				this.watermarkPicture.Enable(0.3f);
			}), false);
			stack.AddWait(0.4f);

			// Both buffers are captured by the later lambdas; the screenshot callback fills them,
			// and the display, share and destroy steps read them only because that step holds the
			// stack until EndTask.
			string pathBuffer = string.Empty;
			Texture2D renderImageBuffer = null;
			stack.AddTask(new Task.Method(() =>
			{
				string screenShotName = "SnakySnake_Screenshot";
				SmartScreenShot.TakeScreenshot()
				.SetFactor(1)
				.SetName(screenShotName)
				.SetCallbackPathTexture((_path, _texture) =>
				{
					pathBuffer = _path;
					renderImageBuffer = _texture;
					// Resumes the stack once the path and texture are stored.
					stack.EndTask();
				});
			}), true);
			stack.AddTask(new Task.Method(() =>
			{
				this.watermarkPicture.Disable();
				this.animator.SetBool("Result", true);
				this.resultImage.texture = renderImageBuffer;
			}), false);
			stack.AddWait(1);


			stack.AddTask(new Task.Method(() =>
			{
				SmartUpscaling.Enable();
				// The subject and text are loaded from resources in the current language, and the
				// file path is shared with a PNG encoding of the captured texture.
				NativeSharing.Share(Resources.Load<SmartLanguages.Data>("Languages/SharePictureSubject").GetInLanguage(Singleton<Cores.Settings.Manager>.Instance.Language), Resources.Load<SmartLanguages.Data>("Languages/SharePictureText").GetInLanguage(Singleton<Cores.Settings.Manager>.Instance.Language), pathBuffer, renderImageBuffer.EncodeToPNG());
			}), false);
			stack.AddWait(1);
			stack.AddTask(new Task.Method(() =>
			{
				this.animator.SetBool("Result", false);
				this.animator.SetBool("Picture", false);
			}), false);
			stack.AddWait(0.5f);
			stack.AddTask(new Task.Method(() =>
			{
				// Runs last, after the share step has encoded the texture and the result animation
				// has closed.
				Destroy(renderImageBuffer);
			}), false);

			// The callback is optional here and fires only after every step, including the
			// destroy, has run.
			stack.Ended += () =>
			{
				if(_callback != null)
					_callback();
			};
			stack.Start();
		}
		#endregion

		#region AutoPicture
		/// <summary>
		/// _callback must not be null, since the wrapper passed to TakePicture calls it without a
		/// check.
		/// </summary>
		public void AutoPicture(Action _callback)
		{
			this.autoPicture = true;
			this.interfaceMenu.SetActive(false);

			Singleton<Cam>.Instance.GoToModePictureAutoDeath();
			TakePicture(()=>
			{
				_callback();
			});

			Analytic.SharePictureAutoEvent();
		}
		#endregion

		#region ButtonAction
		public void ButtonBack()
		{
			// The click action hands _callback to whatever finishes last: ResumeGame in pause
			// mode, or the stack's Ended event in death mode.
			EventSystemManager.Click(_callback =>
			{
				switch(this.type)
				{
				case Types.Pause:
					this.game.ResumeGame(_callback);
					break;
				case Types.Death:
					Stack stack = new Stack();

					// The camera leaves picture mode at once, before the menus are swapped.
					Singleton<Cam>.Instance.LeaveModePictureDeath();
					stack.AddTask(new Task.Method(() =>
					{
						// Four matches the four EndTask callbacks below, one unload and three
						// loads; adding or removing a menu here requires changing this count.
						stack.EndTaskNeeded(4);
						MenuBuilders.DesignPatterns.Singleton<Manager>.Instance.Unloader <Picture>()
							.UnloadedDeleguate(stack.EndTask)
							.Unload();
						MenuBuilders.DesignPatterns.Singleton<Manager>.Instance.Loader<Death>()
							.LoadedDeleguate(stack.EndTask)
							.Load();
						MenuBuilders.DesignPatterns.Singleton<Manager>.Instance.Loader<ScoreGame>()
							.LoadedDeleguate(stack.EndTask)
							.Load();
						MenuBuilders.DesignPatterns.Singleton<Manager>.Instance.Loader<ScoreCore>()
							.LoadedDeleguate(stack.EndTask)
							.Load();
					}), true);
					stack.Ended += _callback;
					stack.Start();
					break;
				}
			}, 0.2f);
		}
		public void ButtonScreenshot()
		{
			EventSystemManager.Click(_callback =>
			{
				// Passing the click callback through means the click completes only when the whole
				// picture sequence has ended.
				TakePicture(_callback);
				Analytic.SharePictureNormalEvent();
			}, 0);
		}
		#endregion
	}
}

/*
 * A singleton that holds the current player settings in memory and mirrors every change to
 * PlayerPrefs through Setting. Start runs the version check, loads each stored value, detects the
 * device language on the first launch, adds the AutoRotation component, and applies quality and
 * frame rate to the engine. Callers read the properties and change values with the Set methods,
 * which store but do not apply. For the engine to change, Apply must be called on the Quality,
 * Upscaling or Framerate object.
 */
using UnityEngine;
using UnityEngine.UI;
using DesignPatterns;
using Utils;
using Planets;
using Planets.Environments;
using Cores.Saves;

namespace Cores.Settings
{
	[Singleton(true)]
	public class Manager : Singleton<Manager>
	{
		private bool vibratorEnabled;
		private bool soundEnabled;
		private bool musicEnabled;
		private bool decorEnabled;
		private Language language;
		private Quality quality;
		private Upscaling upscaling;
		private Framerate framerate;

		private bool graphicsDetectionRunning;

		public Manager()
		{
		}
		
		
		public bool VibratorEnabled
		{
			get { return this.vibratorEnabled; }
		}
		
		public void SetVibratorEnabled(bool _value)
		{
			this.vibratorEnabled = _value;
			Setting.SetVibratorEnable(_value);
		}
		
		public bool SoundEnabled
		{
			get { return this.soundEnabled; }
		}
		
		public void SetSoundEnabled(bool _value)
		{
			this.soundEnabled = _value;
			Setting.SetSoundEnable(_value);
		}
		
		public bool MusicEnabled
		{
			get { return this.musicEnabled; }
		}
		
		public void SetMusicEnabled(bool _value)
		{
			this.musicEnabled = _value;
			Setting.SetMusicEnable(_value);
		}

		public bool DecorEnabled
		{
			get { return this.decorEnabled; }
		}
		
		public void SetDecorEnabled(bool _value)
		{
			this.decorEnabled = _value;
			Setting.SetDecorEnable(_value);
			// Decor is told of the new value right away, unlike with the other setters.
			Decor.SettingChange(_value);
		}
		
		
		public Language Language
		{
			get { return this.language; }
		}
		
		public void SetLanguage(Language _value)
		{
			this.language = _value;
			Setting.SetLanguage(_value);
		}
		
		public Quality Quality
		{
			get { return this.quality; }
		}
		
		public void SetQuality(Quality _value)
		{
			this.quality = _value;
			Setting.SetQuality(_value);
		}

		public Upscaling Upscaling
		{
			get { return this.upscaling; }
		}
		
		public void SetUpscaling(Upscaling _value)
		{
			this.upscaling = _value;
			Setting.SetUpscaling(_value);
		}

		public Framerate Framerate
		{
			get { return this.framerate; }
		}
		
		public void SetFramerate(Framerate _value)
		{
			this.framerate = _value;
			Setting.SetFramerate(_value);
		}
		
		
		public bool GraphicsDetectionRunning
		{
			get { return this.graphicsDetectionRunning; }
		}

		
		public void Start()
		{
			AppVersion.Initiate();
			
			this.vibratorEnabled = Setting.GetVibratorEnable(true);
			this.soundEnabled = Setting.GetSoundEnable(true);
			this.musicEnabled = Setting.GetMusicEnable(true);
			this.decorEnabled = Setting.GetDecorEnable(true);
			this.language = Setting.GetLanguage();
			this.quality = Setting.GetQuality();
			this.upscaling = Setting.GetUpscaling();
			this.framerate = Setting.GetFramerate();

			// The detection flag starts false, so the first launch replaces the language just
			// loaded with the detected one. LanguageDetection then sets the flag, so later
			// launches keep the player's choice.
			if (Setting.GetLanguageDetection(false) == false)
			{
				this.LanguageDetection();
			}
			
			this.gameObject.AddComponent<AutoRotation>();

			// Only quality and frame rate are pushed to the engine here; the loaded upscaling is
			// held but not applied in this method.
			this.quality.Apply();
			this.framerate.Apply();
		}
		
		public void LanguageDetection(System.Action _callback = null)
		{
			// Every Chinese variant maps to Mandarin, and any language without a case, for example
			// Dutch, falls to English.
			switch(Application.systemLanguage)
			{
				case SystemLanguage.English:
					this.language = Language.English;
					break;
					
				case SystemLanguage.French:
					this.language = Language.French;
					break;
					
				case SystemLanguage.Spanish:
					this.language = Language.Spanish;
					break;
					
				case SystemLanguage.German:
					this.language = Language.German;
					break;
					
				case SystemLanguage.Italian:
					this.language = Language.Italian;
					break;
					
				case SystemLanguage.Portuguese:
					this.language = Language.Portuguese;
					break;
					
				case SystemLanguage.Indonesian:
					this.language = Language.Indonesian;
					break;

				case SystemLanguage.ChineseSimplified:
				case SystemLanguage.ChineseTraditional:
				case SystemLanguage.Chinese:
					this.language = Language.Mandarin;
					break;
					
				case SystemLanguage.Korean:
					this.language = Language.Korean;
					break;

				case SystemLanguage.Japanese:
					this.language = Language.Japanese;
					break;
					
				case SystemLanguage.Russian:
					this.language = Language.Russian;
					break;

				default:
					this.language = Language.English;
					break;
			}

			// The result is persisted and the detection flag set before the optional callback
			// runs, so a callback that reads Setting sees the new language.
			Setting.SetLanguage(this.language);
			Setting.SetLanguageDetection(true);

			if (_callback != null) _callback();
		}
	}
}

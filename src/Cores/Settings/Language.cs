/*
 * A fixed set of selectable languages, each pairing a Unity SystemLanguage with a display name
 * written in that language and an index. Setting stores the chosen entry by its name and restores
 * it by matching against List. DropdownList turns List into dropdown options in the same order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Cores.Settings
{
	public class Language
	{
		/// <summary>
		/// Each index equals the entry's position in List, from 0 for English to 11 at the end, so
		/// index and dropdown position agree as long as both orders are kept.
		/// </summary>
		public static Language English = new Language(SystemLanguage.English, "English", 0);
		public static Language French = new Language(SystemLanguage.French, "Français", 1);
		public static Language Spanish = new Language(SystemLanguage.Spanish, "Español", 2);
		public static Language German = new Language(SystemLanguage.German, "Deutsche", 3);
		public static Language Italian = new Language(SystemLanguage.Italian, "Italiano", 4);
		public static Language Portuguese = new Language(SystemLanguage.Portuguese, "Português", 5);
		public static Language Indonesian = new Language(SystemLanguage.Indonesian, "Bahasa Indonesia", 6);
		public static Language Mandarin = new Language(SystemLanguage.Chinese, "简体中文", 7);
		public static Language Korean = new Language(SystemLanguage.Korean, "한국어", 8);
		public static Language Japanese = new Language(SystemLanguage.Japanese, "日本語", 9);
		public static Language Russian = new Language(SystemLanguage.Russian, "Русский", 10);
		public static Language Hindi = new Language(SystemLanguage.Thai, "हिंदी", 11);
		
		/// <summary>
		/// Used when no saved name matches. Manager.LanguageDetection also falls back to English
		/// for unlisted system languages, but through its own switch, which does not read the
		/// systemLanguage field.
		/// </summary>
		public static Language Default = Language.English;
		
		public static List<Language> List = new List<Language>() { English, French, Spanish, German, Italian, Portuguese, Indonesian, Mandarin, Korean, Japanese, Russian, Hindi };
		
		private SystemLanguage systemLanguage;
		private string name;
		private int index;
		
		
		public Language(SystemLanguage _systemLanguage, string _name, int _index)
		{
			this.systemLanguage = _systemLanguage;
			this.name = _name;
			this.index = _index;
		}
		
		
		public static List<Dropdown.OptionData> DropdownList
		{
			get {
				List<Dropdown.OptionData> list = new List<Dropdown.OptionData>();
				
				foreach(Language l in List)
				{
					list.Add(new Dropdown.OptionData(l.name));
				}
				
				return list;
			}
		}
		
		public SystemLanguage SystemLanguage
		{
			get { return this.systemLanguage; }
		}
		
		public string Name
		{
			get { return this.name; }
		}
		
		public int Index
		{
			get { return this.index; }
		}
	}
}

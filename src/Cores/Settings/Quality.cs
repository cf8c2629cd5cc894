/*
 * A fixed set of graphics quality choices. Apply passes the entry's index to
 * QualitySettings.SetQualityLevel with expensive changes applied, so the index must name a level
 * defined in the project's quality settings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Cores.Settings
{
	public class Quality
	{
		public static Quality Low = new Quality(0, "Low");
		public static Quality High = new Quality(1, "High");
		public static Quality Ultra = new Quality(2, "Ultra");

		/// <summary>
		/// High is used when no stored name matches an entry.
		/// </summary>
		public static Quality Default = Quality.High;
		
		public static List<Quality> List = new List<Quality>() { Low, High, Ultra };
		
		private int index;
		private string name;
		
		
		public Quality(int _index, string _name)
		{
			this.index = _index;
			this.name = _name;
		}
		
		
		public static List<Dropdown.OptionData> DropdownList
		{
			get {
				// Options follow List order, so dropdown index i is List[i].
				List<Dropdown.OptionData> list = new List<Dropdown.OptionData>();
				
				foreach(Quality q in List)
				{
					list.Add(new Dropdown.OptionData(q.name));
				}
				
				return list;
			}
		}
		
		public int Index
		{
			get { return this.index; }
		}
		
		public string Name
		{
			get { return this.name; }
		}


		public void Apply()
		{
			QualitySettings.SetQualityLevel(this.index, true);
		}
	}
}

/*
 * A fixed set of render upscaling choices; Apply hands the entry's integer factor to
 * SmartUpscaling.SetFactor. The name is a label such as "1/2" for factor 2, used both for the
 * dropdown and as the stored value in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartUpscalings;

namespace Cores.Settings
{
	public class Upscaling
	{
		public static Upscaling Upscaling1 = new Upscaling(1, "1/1");
		public static Upscaling Upscaling2 = new Upscaling(2, "1/2");
		public static Upscaling Upscaling3 = new Upscaling(3, "1/3");
		public static Upscaling Upscaling4 = new Upscaling(4, "1/4");

		/// <summary>
		/// Factor 1, labelled "1/1", is used when no stored name matches.
		/// </summary>
		public static Upscaling Default = Upscaling1;
		
		public static List<Upscaling> List = new List<Upscaling>() { Upscaling1, Upscaling2, Upscaling3, Upscaling4 };
		
		private int factor;
		private string name;
		
		
		public Upscaling(int _factor, string _name)
		{
			this.factor = _factor;
			this.name = _name;
		}
		
		
		public static List<Dropdown.OptionData> DropdownList
		{
			get {
				// Options follow List order, so dropdown index i is List[i].
				List<Dropdown.OptionData> list = new List<Dropdown.OptionData>();
				
				foreach(Upscaling u in List)
				{
					list.Add(new Dropdown.OptionData(u.name));
				}
				
				return list;
			}
		}
		
		public int Factor
		{
			get { return this.factor; }
		}
		
		public string Name
		{
			get { return this.name; }
		}


		public void Apply()
		{
			SmartUpscaling.SetFactor(this.factor);
		}
	}
}

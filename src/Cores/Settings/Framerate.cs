/*
 * A fixed set of frame-rate choices, each applied by setting Application.targetFrameRate to its
 * fps. Settings.Manager holds the chosen one, and Setting persists it by Name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Cores.Settings
{
	public class Framerate
	{
		public static Framerate Framerate30 = new Framerate(30, "30 FPS");
		public static Framerate Framerate40 = new Framerate(40, "40 FPS");
		public static Framerate Framerate50 = new Framerate(50, "50 FPS");
		public static Framerate Framerate60 = new Framerate(60, "60 FPS");

		public static Framerate Default = Framerate60;
		
		/// <summary>
		/// DropdownList builds its options in this order, so dropdown index i matches List[i];
		/// reordering entries shifts that mapping.
		/// </summary>
		public static List<Framerate> List = new List<Framerate>() { Framerate30, Framerate40, Framerate50, Framerate60 };
		
		private int fps;
		private string name;
		
		
		public Framerate(int _fps, string _name)
		{
			this.fps = _fps;
			this.name = _name;
		}
		
		
		public static List<Dropdown.OptionData> DropdownList
		{
			get {
				// A new list is built on each access.
				List<Dropdown.OptionData> list = new List<Dropdown.OptionData>();
				
				foreach(Framerate f in List)
				{
					list.Add(new Dropdown.OptionData(f.name));
				}
				
				return list;
			}
		}
		
		public int Fps
		{
			get { return this.fps; }
		}
		
		public string Name
		{
			get { return this.name; }
		}


		public void Apply()
		{
			Application.targetFrameRate = this.fps;
		}
	}
}

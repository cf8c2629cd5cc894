/*
 * Immutable record of a menu's name, type and scene; Manager.GetDataByType finds it by type, and
 * loading uses its Scene.
 */
using System;

namespace MenuBuilders
{
	public class Data
	{
		private string name;
		private System.Type type;
		private string scene;

		public Data( string _name, System.Type _type, string _scene )
		{
			name = _name;
			type = _type;
			scene = _scene;
		}

		public string Name
		{
			get { return this.name;	}
		}

		public System.Type Type
		{
			get { return this.type;	}
		}

		public string Scene
		{
			get { return this.scene;	}
		}
	}
}

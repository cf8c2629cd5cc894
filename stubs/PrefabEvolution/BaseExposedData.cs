// Stand-in for Prefab Evolution's BaseExposedData: an exposed property entry, named by its Id.
using System;

namespace PrefabEvolution
{
	[Serializable]
	public class BaseExposedData
	{
		public int Id;
	}
}

using UnityEngine;
using DesignPatterns;

namespace Universes
{
	/// <summary>
	/// The loaded universe in the scene. Its player and its food manager report when they have
	/// loaded; once both have, the Core is told that the universe is loaded.
	/// </summary>
	public class Universe : SingleMonoBehavior<Universe>
	{
		[SerializeField] private float planetRadius = 1f;

		private Data universData;
		private bool playerLoaded = false;
		private bool foodLoaded = false;
		private bool loaded = false;

		public Data UniversData { get { return universData; } }
		public float PlanetRadius { get { return planetRadius; } }

		internal void Initialize(Data _universData)
		{
			universData = _universData;
		}

		public void PlayerLoaded()
		{
			playerLoaded = true;
			CheckLoaded();
		}

		public void FoodLoaded()
		{
			foodLoaded = true;
			CheckLoaded();
		}

		private void CheckLoaded()
		{
			if (playerLoaded && foodLoaded && !loaded)
			{
				loaded = true;
				Singleton<Cores.Core>.Instance.UniverseLoaded(this);
			}
		}
	}
}

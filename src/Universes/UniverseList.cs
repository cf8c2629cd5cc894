using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Universes
{
	/// <summary>
	/// The universes in their menu order, and the one used for graphics detection. The first
	/// universe of the list is always unlocked: it is where a new player starts.
	/// </summary>
	public class UniverseList : ScriptableObject
	{
		[SerializeField] private List<Data> list = new List<Data>();
		[SerializeField] private Data graphicsDetection;

		public List<Data> List { get { return list; } }
		public Data GraphicsDetection { get { return graphicsDetection; } }

		public List<Data> ListUnlocked { get { return list.FindAll(data => data.Unlocked); } }
		public List<Data> ListLocked { get { return list.FindAll(data => !data.Unlocked); } }

		/// <summary>
		/// The universes an egg can give: the locked ones that are not for sale, which the store
		/// alone unlocks.
		/// </summary>
		public List<Data> ListUnlockable { get { return list.FindAll(data => !data.Unlocked && !data.Purchasable); } }

		/// <summary>
		/// Default keeps the saved state; Unlock and Lock force every universe (first argument)
		/// or every cosmetic (second argument).
		/// </summary>
		public void Initialize(Data.Force _universes, Data.Force _cosmetics)
		{
			foreach (Data data in list)
			{
				data.Initialize(_universes, _cosmetics);
			}

			if (list.Count > 0 && !list[0].Unlocked)
			{
				list[0].Unlock();
			}
		}

		public Data SearchByName(string _name)
		{
			return list.Find(data => data.name == _name);
		}

		public Data SearchByProduct(ProductDefinition _product)
		{
			return list.Find(data => data.Purchasable && data.ProductId == _product.id);
		}

		public int UniverseNumberOnList(Data _data)
		{
			return list.IndexOf(_data);
		}
	}
}

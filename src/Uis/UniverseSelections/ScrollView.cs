using System;
using System.Collections.Generic;
using UnityEngine;

namespace Uis.UniverseSelections
{
	/// <summary>
	/// The list of worlds in the Switch menu, with one selected item; every selection is reported
	/// through itemSelectedChanged.
	/// </summary>
	public class ScrollView : MonoBehaviour
	{
		private List<Item> items = new List<Item>();
		private int selectedIndex;

		public event Action<Item> itemSelectedChanged;

		public Item ItemSelected { get { return items[selectedIndex]; } }

		public void Populate(List<Item> _items)
		{
			items = _items;
			foreach (Item item in items)
				item.transform.SetParent(transform, false);
		}

		public void SelectItemInstant(int _index)
		{
			Select(_index);
		}

		public void SelectNextItem()
		{
			if (selectedIndex < items.Count - 1)
				Select(selectedIndex + 1);
		}

		public void SelectPrevItem()
		{
			if (selectedIndex > 0)
				Select(selectedIndex - 1);
		}

		private void Select(int _index)
		{
			selectedIndex = _index;

			if (itemSelectedChanged != null)
				itemSelectedChanged(items[selectedIndex]);
		}
	}
}

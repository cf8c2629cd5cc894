/*
 * Shows the info panel of the current universe and closes itself on request. Start places the
 * universe's InfoPrefab, when there is one, into the container and stretches it to fill it.
 * ButtonBack unloads this menu through a Stack and ends the click once the unload reports done.
 */
using System;
using UnityEngine;
using MenuBuilders;
using Cores;
using Controlers;
using Utils;
using Stacks;
using DesignPatterns;

namespace Menus
{
	public class UniverseInfo : Menu
	{
		[SerializeField] private GameObject infoContainer;
	
		public void Start()
		{
			Universes.Data data = Singleton<Cores.Core>.Instance.CurrentUniverse.UniversData;
	
			if (data.InfoPrefab)
			{
				GameObject prefab = Instantiate(data.InfoPrefab);
				RectTransform prefabRect = (RectTransform)prefab.transform;
				prefabRect.SetParent(this.infoContainer.transform);
				prefabRect.localScale = Vector3.one;
				// Zero anchored position and size delta, with anchors from 0 to 1, make the panel
				// fill the container.
				prefabRect.anchoredPosition = Vector2.zero;
				prefabRect.anchorMin = Vector2.zero;
				prefabRect.anchorMax = Vector2.one;
				prefabRect.sizeDelta = Vector2.zero;
			}
		}

		public void ButtonBack()
		{
			EventSystemManager.Click(delegate(Action _callback) {
				Stack stack = new Stack();
			
				stack.AddTask(delegate() {
					MenuBuilders.DesignPatterns.Singleton<MenuBuilders.Manager>.Instance.Unloader<UniverseInfo>()
						.UnloadedDeleguate(delegate() {
							stack.EndTask();
						})
						.Unload();
				}, true);

				stack.Ended += _callback;

				stack.Start();
			}, 0.2f);
		}
	}
}

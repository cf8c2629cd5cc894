using System.Collections;
using UnityEngine;

namespace Uis.Credits
{
	/// <summary>
	/// One credits panel: shown for a while, then hidden, and the Credits menu goes on to the next
	/// one.
	/// </summary>
	public class PanelCredit : MonoBehaviour
	{
		[SerializeField]
		private float showTime = 3f;

		private Menus.Credits credits;

		public void Init(Menus.Credits _credits)
		{
			credits = _credits;
			gameObject.SetActive(false);
		}

		public void Show()
		{
			gameObject.SetActive(true);
			// A Unity coroutine stops with the menu, so an unloaded menu is never asked for a next
			// panel.
			StartCoroutine(ShowCoroutine());
		}

		private IEnumerator ShowCoroutine()
		{
			yield return new WaitForSeconds(showTime);

			gameObject.SetActive(false);
			credits.NextPanel();
		}
	}
}

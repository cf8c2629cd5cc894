/*
 * Waits byeByeEndedTime seconds through a Stack, then quits the application.
 */
using UnityEngine;

using MenuBuilders;
using Stacks;

namespace Menus
{
	public class ByeBye : Menu
	{
		[SerializeField]
		private float byeByeEndedTime = 1f;

		public void Start()
		{
			var stack = new Stack();

			stack.AddWait(byeByeEndedTime);
			stack.AddTask(ByeByeEnded, true);

			stack.Start();
		}

		private void ByeByeEnded()
		{
			Application.Quit();
		}
	}
}

// Stand-in helper for the outside SDKs (Facebook, Google Play Games): their answers come back on a later frame, as the real SDKs' do.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Stubs
{
	internal class NextFrame : MonoBehaviour
	{
		private static NextFrame runner;

		private List<Action> pending = new List<Action>();

		public static void Run(Action _action)
		{
			if (runner == null)
			{
				GameObject gameObject = new GameObject("OutsideServicesCallbacks");
				UnityEngine.Object.DontDestroyOnLoad(gameObject);
				runner = gameObject.AddComponent<NextFrame>();
			}
			runner.pending.Add(_action);
		}

		public void Update()
		{
			List<Action> actions = pending;
			pending = new List<Action>();
			foreach (Action action in actions) action();
		}
	}
}

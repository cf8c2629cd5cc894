using System;
using UnityEngine;
using UnityEngine.EventSystems;
using DesignPatterns;

namespace Utils
{
	/// <summary>
	/// Lets one button click run at a time. A click runs only while clicks are enabled and
	/// disables them; its method gets the action that enables them again, delay seconds after it
	/// is called.
	/// </summary>
	[Singleton(true)]
	public class EventSystemManager : Singleton<EventSystemManager>
	{
		private static bool clickEnabled = true;
		// Unscaled time at which a released click enables clicks again; negative when none waits.
		private static float enableTime = -1f;

		public static void Click(Action<Action> _method, float _delay = 0f)
		{
			if (!clickEnabled)
			{
				return;
			}

			DisableClick();

			_method(delegate ()
			{
				if (_delay <= 0f)
				{
					EnableClick();
				}
				else
				{
					// The instance's Update enables the clicks when the delay is over.
					_ = Instance;
					enableTime = Time.unscaledTime + _delay;
				}
			});
		}

		public static bool ClickEnabled()
		{
			return clickEnabled;
		}

		public static void DisableClick()
		{
			clickEnabled = false;
			enableTime = -1f;
		}

		public static void EnableClick()
		{
			clickEnabled = true;
			enableTime = -1f;
		}

		public static bool IsPointerOverGameObject()
		{
			return EventSystem.current != null && EventSystem.current.IsPointerOverGameObject();
		}

		public static bool IsPointerOverGameObject(int _pointerId)
		{
			return EventSystem.current != null && EventSystem.current.IsPointerOverGameObject(_pointerId);
		}

		public void Update()
		{
			if (enableTime >= 0f && Time.unscaledTime >= enableTime)
			{
				EnableClick();
			}
		}
	}
}

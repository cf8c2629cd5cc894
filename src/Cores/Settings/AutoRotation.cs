/*
 * A component that sets the screen orientation from the Android auto-rotate system setting. It
 * does so at Start and each time the app regains focus, so a change made in the system settings
 * while the app was in the background is picked up on return.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Cores.Settings
{
	public class AutoRotation : MonoBehaviour
	{
		public void Start()
		{
			this.ToggleAutoRotation();
		}

		public void OnApplicationFocus(bool haveFocus)
		{
			if (haveFocus == true)
			{
				this.ToggleAutoRotation();
			}
		}
		
		public void ToggleAutoRotation()
		{
			if (DeviceAutoRotationIsOn() == true)
			{
				Screen.orientation = ScreenOrientation.AutoRotation;
			}
			else
			{
				Screen.orientation = ScreenOrientation.Portrait;
			}
		}

		/// <summary>
		/// https://stackoverflow.com/questions/11237218/how-do-i-programmatically-turn-landscape-auto-rotation-on-off-on-android
		/// </summary>
		
		private static bool DeviceAutoRotationIsOn()
		{
			using (AndroidJavaClass actUnityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject currentActivity = actUnityClass.GetStatic<AndroidJavaObject>("currentActivity"))
			using (AndroidJavaClass system = new AndroidJavaClass("android.provider.Settings$System"))
			using (AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver"))
			{
				// Settings.System "accelerometer_rotation" is 1 when auto-rotate is on; any other
				// value locks the game to portrait.
				int currentSetting = system.CallStatic<int>("getInt",
				                                            contentResolver,
				                                            "accelerometer_rotation");
				
				return currentSetting == 1;
			}
		}
	}
}

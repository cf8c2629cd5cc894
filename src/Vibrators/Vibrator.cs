using UnityEngine;

namespace Vibrators
{
	/// <summary>
	/// Vibrates the device through Android's vibrator service.
	/// </summary>
	public static class Vibrator
	{
		/// <summary>
		/// _pattern alternates off and on durations in milliseconds; _repeat is the index to repeat
		/// from, -1 for once.
		/// </summary>
		public static void Vibrate(long[] _pattern, int _repeat)
		{
			AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject vibrator = activity.Call<AndroidJavaObject>("getSystemService", "vibrator");
			vibrator.Call("vibrate", _pattern, _repeat);
		}
	}
}

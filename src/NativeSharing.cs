/*
 * Funnels the overloads of Share into the four-argument form, which hands a non-null image path to
 * AndroidSharing and logs that path when the call returns false.
 */
using UnityEngine;

using NativeSharings ;

public class NativeSharing
{
	public static void Share (string _subject, string _text, string _imagePath)
	{
		NativeSharing.Share (_subject, _text, _imagePath, null) ;
	}

	public static void Share (string _subject, string _text, byte[] _imageByte)
	{
		NativeSharing.Share (_subject, _text, null, _imageByte) ;
	}

	public static void Share (string _subject, string _text, string _imagePath, byte[] _imageByte)
	{
		if (_imagePath != null) {
			if (!AndroidSharing.Share (_subject, _text, _imagePath)) {
				Debug.Log ("No sharing set up for this platform. Picture path: " + _imagePath) ;
			}
		}
	}
}

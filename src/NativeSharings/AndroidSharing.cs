/*
 * Shares an image and text on Android through Unity's Java bridge. It takes the current activity,
 * turns the file path into a content URI with FileProvider, and attaches that URI to an
 * ACTION_SEND intent as a PNG stream along with the text. It then opens a chooser titled with the
 * subject. Any exception thrown by the bridge is logged and turned into false.
 */
using System.IO ;

using UnityEngine;

namespace NativeSharings
{
	public class AndroidSharing
	{
		public AndroidSharing () {}

		public static bool Share (string _subject, string _text, string _image)
		{
			try
			{
				AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

				AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
				AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
				intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

				AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", _image);
				AndroidJavaClass fileProvider = new AndroidJavaClass("android.support.v4.content.FileProvider");
				// FileProvider only builds the URI if the fixed authority string matches a
				// provider declared in the app manifest and the file lies inside that provider's
				// configured paths. Otherwise it throws, and the catch below returns false.
				AndroidJavaObject uriObject = fileProvider.CallStatic<AndroidJavaObject>("getUriForFile", currentActivity, "com.pellavo.snakysnake.fileprovider", fileObject);


				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
				intentObject.Call<AndroidJavaObject>("setType", "image/png");
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), _text);

				AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject> ("createChooser", intentObject, _subject);
				currentActivity.Call ("startActivity", chooser);

				// Reaching this line means only that the chooser was started, not that the user
				// finished sharing.
				return true ;
			}
			catch(System.Exception e)
			{
				Debug.Log (e) ;
				return false ;
			}
		}


	}
}

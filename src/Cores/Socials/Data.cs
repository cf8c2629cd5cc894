/*
 * Holds the install's identifier, its derived key and the social configuration values, and builds
 * leaderboard server addresses from them. InitUuidAndKey must run before any Url or Form method,
 * because those methods read the static uuid and key fields. Until then both fields are null and
 * concatenate as empty text.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;
using Cores.Saves;

namespace Cores.Socials
{
	public class Data
	{
		public static string uuid;
		public static string key;

		public static float autoUpdateLoggedTime = 4;
		public static float maxTimeWaitUrl = 10;

		public static string facebookAppId = "YOUR_FACEBOOK_APP_ID";
		public static string facebookAppSecret = "YOUR_FACEBOOK_APP_SECRET";
		public static string facebookAccessToken { get { return (facebookAppId+"|"+facebookAppSecret); } }
		public static System.Collections.Generic.List<string> facebookPermissions = new System.Collections.Generic.List<string>() { "public_profile", "user_friends" };
		public static System.Collections.Generic.List<string> facebookPermissionsPostPicture = new System.Collections.Generic.List<string>() { "public_profile", "user_friends", "publish_actions" };

		public static string presalt = "YOUR_PRESALT";
		public static string postsalt = "YOUR_POSTSALT";

		public static string url = "https://leaderboard.example";

		public Data()
		{
		}



		public static void InitUuidAndKey()
		{
			uuid = User.GetUuid(string.Empty);

			// An identifier is generated once and saved through User, so it stays the same across
			// launches. The key is recomputed from it on every call and is never stored.
			if (uuid == string.Empty)
			{
				uuid = GenerateUuid();
				User.SetUuid(uuid);
			}

			key = GenerateKey();
		}
		
		public static string GenerateUuid()
		{
			// Three sources are hashed separately: milliseconds since the Unix epoch, the system
			// language and platform names, and a number from a cryptographic random generator.
			// Each Sha256 result is 64 hex characters, so the identifier is 3 × 64 characters plus
			// 2 hyphens, or 194 characters.
			string first = (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds.ToString();
			
			string second = Application.systemLanguage.ToString()+Application.platform.ToString();
			
			byte[] randomBytes = new byte[4];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
			{
				rng.GetBytes(randomBytes);
			}
			string third = ((int)(BitConverter.ToUInt32(randomBytes, 0) % 99999999)).ToStringWithLength(8);

			return Sha256(first)+"-"+Sha256(second)+"-"+Sha256(third);
		}

		public static string GenerateKey()
		{
			// The key depends only on the two salt fields and uuid, so it must be generated after
			// uuid is set.
			return Sha256(presalt+uuid+postsalt);
		}



		public static string Sha256(string value)
		{
			var result = new StringBuilder();

			using (SHA256 Sha256Hash = SHA256Managed.Create())
			{
				Byte[] hashBytes = Sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(value));
				foreach(Byte b in hashBytes)
				{
					// "x2" writes each of the 32 hash bytes as two lowercase hex digits.
					result.Append(b.ToString("x2"));
				}
			}

			return result.ToString();
		}
		
		public static string UrlLogin()
		{
			return (url + "/login/" + uuid + "/" + key);
		}

		public static string UrlLoginDirect(string _userID)
		{
			// Unlike the other addresses, this one carries the given user ID in place of the key.
			return (url + "/logindirect/" + uuid + "/" + _userID);
		}

		// The access token and the key go in the body of the POST, not in the address.
		public static WWWForm FormLoginDirect(string _token)
		{
			WWWForm form = new WWWForm();
			form.AddField("token", _token);
			form.AddField("key", key);
			return form;
		}

		public static string UrlLogout()
		{
			return (url + "/logout/" + uuid + "/" + key);
		}
		
		public static string UrlLogged()
		{
			return (url + "/logged/" + uuid + "/" + key);
		}
		
		public static string UrlSetScore(int _universeId, int _score)
		{
			return (url + "/setscore/" + uuid + "/" + key + "/" + _universeId.ToString() + "/" + _score.ToString());
		}
		
		public static string UrlGetScore(int _universeId)
		{
			return (url + "/getscore/" + uuid + "/" + key + "/" + _universeId.ToString());
		}
	}
}

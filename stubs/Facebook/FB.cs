// Stand-in for the Facebook SDK for Unity (Facebook.Unity): sign-in succeeds as one local player; Graph answers plain local data.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public interface IGraphResult : IResult
	{
	}

	public interface IShareResult : IResult
	{
	}

	internal class Result : ILoginResult, IGraphResult, IShareResult
	{
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		public string RawResult { get; set; }
		public AccessToken AccessToken { get; set; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string TokenString { get; private set; }
		public string UserId { get; private set; }

		internal AccessToken(string _tokenString, string _userId)
		{
			TokenString = _tokenString;
			UserId = _userId;
		}
	}

	public static class FB
	{
		public const string LocalUserId = "local-player";
		public const string LocalUserName = "Local Player";

		// Test hook: the next login answers Cancelled (the player closed the dialog).
		public static bool CancelLoginForTests;

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void ResetForTests()
		{
			IsInitialized = false;
			CancelLoginForTests = false;
			AccessToken.CurrentAccessToken = null;
		}

		/// <summary>
		/// Init here sets up nothing and calls back before returning; the SDK calls back once its
		/// platform code is ready.
		/// </summary>
		public static void Init(InitDelegate _onInitComplete)
		{
			IsInitialized = true;
			if (_onInitComplete != null) _onInitComplete();
		}

		public static void ActivateApp()
		{
			Debug.Log("Facebook stand-in: ActivateApp");
		}

		/// <summary>
		/// _permissions is ignored and no dialog opens; the SDK asks the player to sign in and
		/// grant them.
		/// </summary>
		public static void LogInWithReadPermissions(IEnumerable<string> _permissions, FacebookDelegate<ILoginResult> _callback)
		{
			bool cancel = CancelLoginForTests;
			CancelLoginForTests = false;
			Stubs.NextFrame.Run(() =>
			{
				Result result = new Result();
				if (cancel)
				{
					AccessToken.CurrentAccessToken = null;
					result.Cancelled = true;
					result.RawResult = "{\"cancelled\":true}";
				}
				else
				{
					AccessToken.CurrentAccessToken = new AccessToken(Convert.ToHexString(RandomNumberGenerator.GetBytes(32)).ToLowerInvariant(), LocalUserId);
					result.AccessToken = AccessToken.CurrentAccessToken;
					result.RawResult = "{\"user_id\":\"" + LocalUserId + "\",\"access_token\":\"" + result.AccessToken.TokenString + "\"}";
				}
				if (_callback != null) _callback(result);
			});
		}

		// Answers "<id>?fields=name,picture" for any id: a local name and no picture.
		public static void API(string _query, HttpMethod _method, FacebookDelegate<IGraphResult> _callback)
		{
			// Nothing is sent and _method is ignored; the SDK sends the query to the Graph API,
			// which can answer with an error.
			string id = _query.Split('?')[0].Trim('/');
			if (id == "me" && IsLoggedIn) id = LocalUserId;
			string name = id == LocalUserId ? LocalUserName : "Player " + id;
			Result result = new Result();
			result.RawResult = JsonSerializer.Serialize(new { id = id, name = name, picture = new { data = new { is_silhouette = true, url = "" } } });
			Stubs.NextFrame.Run(() => { if (_callback != null) _callback(result); });
		}

		public static void ShareLink(Uri _contentURL = null, string _contentTitle = "", string _contentDescription = "", Uri _photoURL = null, FacebookDelegate<IShareResult> _callback = null)
		{
			Debug.Log("Facebook stand-in: ShareLink " + _contentURL + " \"" + _contentTitle + "\" \"" + _contentDescription + "\" " + _photoURL);
			Result result = new Result();
			result.RawResult = "{\"postId\":\"local-post\"}";
			Stubs.NextFrame.Run(() => { if (_callback != null) _callback(result); });
		}
	}
}

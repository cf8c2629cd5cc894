// Stand-in for Unity's WWW and WWWForm: real HTTP GET, or POST of a form, with System.Net.Http, to loopback addresses only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
	// The request starts at construction. Reading any result waits for the answer (a loopback request
	// takes milliseconds), so the answer is always there on the first frame that looks and every run repeats.
	// It is also a yield instruction: a coroutine that yields it goes on once the request is done.
	public class WWW : IEnumerator, IDisposable
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		private readonly CancellationTokenSource cancel = new CancellationTokenSource();
		private readonly Task<(byte[], string)> request;
		private byte[] resultBytes;
		private string resultError;
		private bool finished;

		public WWW(string _url) : this(_url, null) { }

		public WWW(string _url, WWWForm _form)
		{
			url = _url;
			Uri uri;
			if (!Uri.TryCreate(_url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
			{
				Finish(new byte[0], "Invalid URL: " + _url);
			}
			else if (!uri.IsLoopback)
			{
				// The stand-in reaches no outside address.
				Debug.Log("WWW stand-in: no network outside 127.0.0.1, not requested: " + _url);
				Finish(new byte[0], "Cannot resolve destination host");
			}
			else request = Send(uri, _form, cancel.Token);
		}

		public string url { get; private set; }

		public bool isDone { get { Wait(); return true; } }

		public byte[] bytes { get { Wait(); return resultBytes; } }

		public string text { get { Wait(); return Encoding.UTF8.GetString(resultBytes); } }

		public string error { get { Wait(); return resultError; } }

		// A texture of the image's size when the answer is a PNG; null otherwise.
		public Texture2D texture
		{
			get
			{
				byte[] data = bytes;
				if (data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G') return null;
				int width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				int height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
				return new Texture2D(width, height);
			}
		}

		public static string EscapeURL(string _s)
		{
			return HttpUtility.UrlEncode(_s, Encoding.UTF8);
		}

		public void Dispose()
		{
			if (!finished)
			{
				cancel.Cancel();
				Finish(new byte[0], "Request aborted");
			}
		}

		object IEnumerator.Current { get { return null; } }

		bool IEnumerator.MoveNext()
		{
			return !isDone;
		}

		void IEnumerator.Reset()
		{
		}

		private static async Task<(byte[], string)> Send(Uri _uri, WWWForm _form, CancellationToken _token)
		{
			using (HttpResponseMessage response = _form == null ? await client.GetAsync(_uri, _token) : await client.PostAsync(_uri, new FormUrlEncodedContent(_form.fields), _token))
			{
				byte[] body = await response.Content.ReadAsByteArrayAsync(_token);
				string failure = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
				return (body, failure);
			}
		}

		private void Wait()
		{
			if (finished) return;
			try
			{
				(byte[] body, string failure) = request.GetAwaiter().GetResult();
				Finish(body, failure);
			}
			catch (Exception exception)
			{
				Finish(new byte[0], exception is TaskCanceledException ? "Request timeout" : exception.Message);
			}
		}

		private void Finish(byte[] _bytes, string _error)
		{
			resultBytes = _bytes;
			resultError = _error;
			finished = true;
		}
	}

	// A form's fields, sent url-encoded as the body of a POST.
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string _fieldName, string _value)
		{
			fields.Add(new KeyValuePair<string, string>(_fieldName, _value));
		}
	}
}

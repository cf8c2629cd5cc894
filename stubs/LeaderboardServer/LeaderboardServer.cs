// Stand-in for the game's leaderboard web server: plain HTTP on 127.0.0.1, scores kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;

namespace Stubs.LeaderboardServer
{
	// Answers what Cores.Socials.Data builds:
	// /login/{uuid}/{key}, /logindirect/{uuid}/{facebookId} (a POST whose form holds token and key), /logout/{uuid}/{key},
	// /logged/{uuid}/{key}, /setscore/{uuid}/{key}/{universeId}/{score}, /getscore/{uuid}/{key}/{universeId}.
	// The key must be SHA256(presalt + uuid + postsalt), hex, as the client computes it.
	public static class LeaderboardServer
	{
		public const int TopRows = 10;

		private class Row
		{
			public string facebookid { get; set; }
			public int score { get; set; }
			public bool top { get; set; }
		}

		private class Packet
		{
			public bool valid { get; set; }
			public bool logged { get; set; }
			public string error { get; set; } = string.Empty;
			public string facebookid { get; set; } = string.Empty;
			public List<Row> leaderboardTop { get; set; } = new List<Row>();
			public List<Row> leaderboardFriend { get; set; } = new List<Row>();
		}

		private static readonly object gate = new object();
		private static HttpListener listener;
		private static string presalt;
		private static string postsalt;
		// uuid -> Facebook id of the session (absent when logged out)
		private static Dictionary<string, string> sessions;
		// (Facebook id, universe id) -> best score
		private static Dictionary<(string, int), int> bestScores;

		public static string Url { get; private set; }

		// Starts a fresh server (empty state) on a free port; returns its base url without a trailing slash, e.g. "http://127.0.0.1:5123".
		public static string Start(string _presalt, string _postsalt)
		{
			Stop();
			lock (gate)
			{
				presalt = _presalt;
				postsalt = _postsalt;
				sessions = new Dictionary<string, string>();
				bestScores = new Dictionary<(string, int), int>();
				for (int attempt = 0; listener == null; attempt++)
				{
					TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
					probe.Start();
					int port = ((IPEndPoint)probe.LocalEndpoint).Port;
					probe.Stop();
					HttpListener candidate = new HttpListener();
					candidate.Prefixes.Add("http://127.0.0.1:" + port + "/");
					try
					{
						candidate.Start();
						listener = candidate;
						Url = "http://127.0.0.1:" + port;
					}
					catch (Exception)
					{
						if (attempt >= 5) throw;
					}
				}
				HttpListener current = listener;
				Task.Run(() => Serve(current));
				return Url;
			}
		}

		public static void Stop()
		{
			lock (gate)
			{
				if (listener != null) listener.Close();
				listener = null;
				Url = null;
			}
		}

		private static async Task Serve(HttpListener _listener)
		{
			while (true)
			{
				HttpListenerContext context;
				try { context = await _listener.GetContextAsync(); }
				catch (Exception) { return; }

				Packet packet;
				int status = 200;
				NameValueCollection form;
				using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) form = HttpUtility.ParseQueryString(reader.ReadToEnd());
				lock (gate)
				{
					if (_listener != listener) return;
					packet = Answer(context.Request.Url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray(), form, ref status);
				}
				byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(packet));
				try
				{
					context.Response.StatusCode = status;
					context.Response.ContentType = "application/json; charset=utf-8";
					context.Response.ContentLength64 = body.Length;
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
				}
				catch (Exception) { }
			}
		}

		private static Packet Answer(string[] _path, NameValueCollection _form, ref int _status)
		{
			string request = _path.Length > 0 ? _path[0] : string.Empty;
			int expected = request switch
			{
				"login" or "logout" or "logged" or "logindirect" => 3,
				"setscore" => 5,
				"getscore" => 4,
				_ => -1
			};
			if (expected < 0 || _path.Length != expected)
			{
				_status = 404;
				return Error("unknown request");
			}

			string uuid = _path[1];
			string key = request == "logindirect" ? _form["key"] : _path[2];
			if (key != Sha256(presalt + uuid + postsalt)) return Error("bad key");

			switch (request)
			{
				case "login":
					// The browser login page: the stand-in's one local Facebook player signs in.
					return LogIn(uuid, Facebook.Unity.FB.LocalUserId);
				case "logindirect":
					if (_path[2] == string.Empty || string.IsNullOrEmpty(_form["token"])) return Error("bad token");
					return LogIn(uuid, _path[2]);
				case "logout":
					sessions.Remove(uuid);
					return new Packet { valid = true };
				case "logged":
					string loggedId;
					bool logged = sessions.TryGetValue(uuid, out loggedId);
					return new Packet { valid = true, logged = logged, facebookid = logged ? loggedId : string.Empty };
			}

			string facebookId;
			if (!sessions.TryGetValue(uuid, out facebookId)) return Error("unknown user");
			int universeId;
			if (!int.TryParse(_path[3], out universeId)) return Error("bad request");

			if (request == "setscore")
			{
				int score;
				if (!int.TryParse(_path[4], out score)) return Error("bad request");
				int best;
				if (!bestScores.TryGetValue((facebookId, universeId), out best) || score > best) bestScores[(facebookId, universeId)] = score;
				return new Packet { valid = true, logged = true, facebookid = facebookId };
			}

			// getscore: the best players of this universe, then the player's friends (the Facebook stand-in has no
			// friends, so the player alone when they have a score here).
			var universe = bestScores.Where(_entry => _entry.Key.Item2 == universeId)
				.OrderByDescending(_entry => _entry.Value).ThenBy(_entry => _entry.Key.Item1, StringComparer.Ordinal);
			Packet packet = new Packet { valid = true, logged = true, facebookid = facebookId };
			packet.leaderboardTop = universe.Take(TopRows).Select(_entry => new Row { facebookid = _entry.Key.Item1, score = _entry.Value, top = true }).ToList();
			packet.leaderboardFriend = universe.Where(_entry => _entry.Key.Item1 == facebookId).Select(_entry => new Row { facebookid = _entry.Key.Item1, score = _entry.Value, top = false }).ToList();
			return packet;
		}

		private static Packet LogIn(string _uuid, string _facebookId)
		{
			sessions[_uuid] = _facebookId;
			return new Packet { valid = true, logged = true, facebookid = _facebookId };
		}

		private static Packet Error(string _error)
		{
			return new Packet { valid = false, error = _error };
		}

		private static string Sha256(string _value)
		{
			return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(_value))).ToLowerInvariant();
		}
	}
}

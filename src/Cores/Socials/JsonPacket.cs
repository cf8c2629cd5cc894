/*
 * A serializable reply shape whose initializers start both flags false, both strings empty and
 * both score lists empty rather than null.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Cores.Socials
{
	[System.Serializable]
	public class JsonPacket
	{
		public bool valid = false;
		public bool logged = false;
		public string error = string.Empty;
		public string facebookid = string.Empty;
		public List<Score> leaderboardTop = new List<Score>();
		public List<Score> leaderboardFriend = new List<Score>();
	}
}

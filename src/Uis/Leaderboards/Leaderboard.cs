using UnityEngine;

namespace Uis.Leaderboards
{
	/// <summary>
	/// The container of the Top menu's titles and rows.
	/// </summary>
	public class Leaderboard : MonoBehaviour
	{
		/// <summary>
		/// Drops the rows' pending profile loads, so that none ends in a removed row.
		/// </summary>
		public void Dispose()
		{
			foreach (Row row in GetComponentsInChildren<Row>(true))
				row.Dispose();
		}
	}
}

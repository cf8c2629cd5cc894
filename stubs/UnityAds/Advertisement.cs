// Stand-in for Unity Ads' Advertisement: an ad is always ready and reports Finished at once; no ad is shown.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady(string _placementId)
		{
			return true;
		}

		public static void Show(string _placementId, ShowOptions _showOptions)
		{
			if (_showOptions != null && _showOptions.resultCallback != null) _showOptions.resultCallback(ShowResult.Finished);
		}
	}
}

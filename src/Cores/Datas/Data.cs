/*
 * Holds game-wide tuning values: point rewards and costs, gift timings, a rewarded-ad placement
 * id, the save file name and the cloud save interval. They are public static fields rather than
 * constants, so other code can change them at run time.
 */
using UnityEngine;

namespace Cores.Datas
{
	public static class Data
	{
		public static int PointsToUnlockUniverse = 1000;
		public static float PercentSharePictureLeaderboard = 75f;
		public static string VideoAdsPlacementId = "snakySnakeRewarded";
		public static int FirstGiftPoints = 500;
		public static int SharingPicturePoints = 250;
		public static int SharingPictureTime = 300;
		public static int RateGiftPoints = 250;
		public static int RateGiftTime = 600;
		public static int VideoGiftPoints = 100;
		public static int VideoGiftTimeBetween = 20;
		public static string SaveFileName = "snakysnake_default";
		public static int CloudSaveEveryGame = 5;
	}
}

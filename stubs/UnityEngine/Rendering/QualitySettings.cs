// Stand-in for Unity's QualitySettings: the current quality level among the project's levels, which the host gives.
namespace UnityEngine
{
	public static class QualitySettings
	{
		private static int level;

		// Stand-in only: settable, so that the host gives the project's quality levels.
		public static string[] names { get; set; } = new string[0];

		// Kept within the project's levels when the host has given them.
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
		{
			level = names.Length > 0 ? Mathf.Clamp(index, 0, names.Length - 1) : index;
		}
	}
}

// Stand-in for Google Play Games' GooglePlayGames.BasicApi: client configuration and the shared status enums.
namespace GooglePlayGames.BasicApi
{
	public enum DataSource { ReadCacheOrNetwork = 1, ReadNetworkOnly = 2 }

	public enum ResponseStatus
	{
		Success = 1,
		SuccessWithStale = 2,
		LicenseCheckFailed = -1,
		InternalError = -2,
		NotAuthorized = -3,
		VersionUpdateRequired = -4,
		Timeout = -5
	}

	public enum UIStatus
	{
		Valid = 1,
		InternalError = -2,
		NotAuthorized = -3,
		VersionUpdateRequired = -4,
		Timeout = -5,
		UserClosedUI = -6
	}

	public struct PlayGamesClientConfiguration
	{
		public bool EnableSavedGames { get; private set; }

		/// <summary>
		/// Only EnableSavedGames here; the plugin's builder also requests email, tokens and OAuth
		/// scopes.
		/// </summary>
		public class Builder
		{
			private bool enableSavedGames;

			public Builder EnableSavedGames()
			{
				enableSavedGames = true;
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration();
				configuration.EnableSavedGames = enableSavedGames;
				return configuration;
			}
		}
	}
}

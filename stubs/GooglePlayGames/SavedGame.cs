// Stand-in for Google Play Games' saved games: each saved game is a file <persistentDataPath>/savedgames/<name>.bin beside its <name>.meta.json.
using System;
using System.IO;
using System.Text.Json;
using System.Text.RegularExpressions;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SavedGameRequestStatus
	{
		Success = 1,
		TimeoutError = -1,
		InternalError = -2,
		AuthenticationError = -3,
		BadInputError = -4
	}

	public enum SelectUIStatus
	{
		SavedGameSelected = 1,
		UserClosedUI = 2,
		InternalError = -1,
		TimeoutError = -2,
		AuthenticationError = -3,
		BadInputError = -4
	}

	public enum ConflictResolutionStrategy
	{
		UseLongestPlaytime,
		UseOriginal,
		UseUnmerged,
		UseManual,
		UseLastKnownGood,
		UseMostRecentlySaved
	}

	public interface ISavedGameMetadata
	{
		bool IsOpen { get; }
		string Filename { get; }
		string Description { get; }
		TimeSpan TotalTimePlayed { get; }
		DateTime LastModifiedTimestamp { get; }
	}

	public struct SavedGameMetadataUpdate
	{
		public bool IsDescriptionUpdated { get; private set; }
		public string UpdatedDescription { get; private set; }
		public bool IsPlayedTimeUpdated { get; private set; }
		public TimeSpan? UpdatedPlayedTime { get; private set; }

		/// <summary>
		/// This builder has no cover image, unlike the plugin's, which also offers
		/// WithUpdatedPngCoverImage.
		/// </summary>
		public struct Builder
		{
			private SavedGameMetadataUpdate update;

			public Builder WithUpdatedDescription(string _description)
			{
				update.UpdatedDescription = _description;
				update.IsDescriptionUpdated = true;
				return this;
			}

			public Builder WithUpdatedPlayedTime(TimeSpan _playedTime)
			{
				update.UpdatedPlayedTime = _playedTime;
				update.IsPlayedTimeUpdated = true;
				return this;
			}

			public SavedGameMetadataUpdate Build()
			{
				return update;
			}
		}
	}

	/// <summary>
	/// The plugin's client also opens with manual conflict resolution, fetches all saved games and
	/// deletes them; this stub has only these four calls.
	/// </summary>
	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string _filename, DataSource _source, ConflictResolutionStrategy _resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> _callback);
		void ReadBinaryData(ISavedGameMetadata _metadata, Action<SavedGameRequestStatus, byte[]> _completedCallback);
		void CommitUpdate(ISavedGameMetadata _metadata, SavedGameMetadataUpdate _updateForMetadata, byte[] _updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> _callback);
		void ShowSelectSavedGameUI(string _uiTitle, uint _maxDisplayedSavedGames, bool _showCreateSaveUI, bool _showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> _callback);
	}

	internal class Metadata : ISavedGameMetadata
	{
		public bool IsOpen { get; set; }
		public string Filename { get; set; }
		public string Description { get; set; }
		public TimeSpan TotalTimePlayed { get; set; }
		public DateTime LastModifiedTimestamp { get; set; }
	}

	internal class SavedGameClient : ISavedGameClient
	{
		private class MetaFile
		{
			public string description { get; set; } = string.Empty;
			public double playedSeconds { get; set; }
		}

		private static readonly Regex validFilename = new Regex("^[a-zA-Z0-9._~-]{1,100}$");

		private readonly PlayGamesPlatform platform;

		internal SavedGameClient(PlayGamesPlatform _platform)
		{
			platform = _platform;
		}

		private static string Folder { get { return Path.Combine(Application.persistentDataPath, "savedgames"); } }

		private static string DataPath(string _filename) { return Path.Combine(Folder, _filename + ".bin"); }

		private static string MetaPath(string _filename) { return Path.Combine(Folder, _filename + ".meta.json"); }

		private static Metadata ReadMetadata(string _filename, bool _open)
		{
			MetaFile meta = File.Exists(MetaPath(_filename)) ? JsonSerializer.Deserialize<MetaFile>(File.ReadAllText(MetaPath(_filename))) : new MetaFile();
			return new Metadata
			{
				IsOpen = _open,
				Filename = _filename,
				Description = meta.description,
				TotalTimePlayed = TimeSpan.FromSeconds(meta.playedSeconds),
				LastModifiedTimestamp = File.Exists(DataPath(_filename)) ? File.GetLastWriteTimeUtc(DataPath(_filename)) : default(DateTime)
			};
		}

		/// <summary>
		/// _source and _resolutionStrategy are ignored and files stay on this device, where the
		/// plugin keeps saved games on Google's servers.
		/// </summary>
		public void OpenWithAutomaticConflictResolution(string _filename, DataSource _source, ConflictResolutionStrategy _resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> _callback)
		{
			// One device, one copy: there is never a conflict to resolve.
			SavedGameRequestStatus status = SavedGameRequestStatus.Success;
			Metadata metadata = null;
			if (!platform.localUser.authenticated) status = SavedGameRequestStatus.AuthenticationError;
			else if (!platform.Configuration.EnableSavedGames) status = SavedGameRequestStatus.InternalError;
			else if (_filename == null || !validFilename.IsMatch(_filename)) status = SavedGameRequestStatus.BadInputError;
			else metadata = ReadMetadata(_filename, true);
			Stubs.NextFrame.Run(() => _callback(status, metadata));
		}

		public void ReadBinaryData(ISavedGameMetadata _metadata, Action<SavedGameRequestStatus, byte[]> _completedCallback)
		{
			SavedGameRequestStatus status = SavedGameRequestStatus.Success;
			byte[] data = null;
			if (!platform.localUser.authenticated) status = SavedGameRequestStatus.AuthenticationError;
			else if (_metadata == null || !_metadata.IsOpen) status = SavedGameRequestStatus.BadInputError;
			else data = File.Exists(DataPath(_metadata.Filename)) ? File.ReadAllBytes(DataPath(_metadata.Filename)) : new byte[0];
			Stubs.NextFrame.Run(() => _completedCallback(status, data));
		}

		public void CommitUpdate(ISavedGameMetadata _metadata, SavedGameMetadataUpdate _updateForMetadata, byte[] _updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> _callback)
		{
			SavedGameRequestStatus status = SavedGameRequestStatus.Success;
			Metadata committed = null;
			if (!platform.localUser.authenticated) status = SavedGameRequestStatus.AuthenticationError;
			else if (_metadata == null || !_metadata.IsOpen || _updatedBinaryData == null) status = SavedGameRequestStatus.BadInputError;
			else
			{
				MetaFile meta = new MetaFile
				{
					description = _updateForMetadata.IsDescriptionUpdated ? _updateForMetadata.UpdatedDescription : _metadata.Description,
					playedSeconds = (_updateForMetadata.IsPlayedTimeUpdated ? _updateForMetadata.UpdatedPlayedTime.Value : _metadata.TotalTimePlayed).TotalSeconds
				};
				Directory.CreateDirectory(Folder);
				File.WriteAllBytes(DataPath(_metadata.Filename), _updatedBinaryData);
				File.WriteAllText(MetaPath(_metadata.Filename), JsonSerializer.Serialize(meta));
				// A committed save is closed again, as with the real client.
				committed = ReadMetadata(_metadata.Filename, false);
			}
			Stubs.NextFrame.Run(() => _callback(status, committed));
		}

		/// <summary>
		/// No picker is shown and the answer is always UserClosedUI, where the plugin lets the
		/// player choose a save.
		/// </summary>
		public void ShowSelectSavedGameUI(string _uiTitle, uint _maxDisplayedSavedGames, bool _showCreateSaveUI, bool _showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> _callback)
		{
			Debug.Log("Google Play Games stand-in: ShowSelectSavedGameUI \"" + _uiTitle + "\" (closed at once)");
			Stubs.NextFrame.Run(() => _callback(SelectUIStatus.UserClosedUI, null));
		}
	}
}

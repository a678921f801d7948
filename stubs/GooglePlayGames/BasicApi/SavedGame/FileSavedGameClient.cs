// Stand-in for Google Play Games' cloud save (no Play services here): saved games are files in a local "cloud" folder.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Keeps each saved game as two files under persistentDataPath/cloud: "name" holds the bytes and
    /// "name.time" the total seconds played. Requests fail with AuthenticationError until the
    /// player has signed in. Callbacks are called at once.
    /// </summary>
    internal class FileSavedGameClient : ISavedGameClient
    {
        private readonly PlayGamesPlatform _platform;

        public FileSavedGameClient(PlayGamesPlatform platform)
        {
            _platform = platform;
        }

        /// <summary>
        /// A game that was never committed opens with zero played time.
        /// </summary>
        public void Open(string filename, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!_platform.IsAuthenticated())
            {
                callback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }

            TimeSpan played = TimeSpan.Zero;
            string timePath = GetPath(filename) + ".time";
            if (File.Exists(timePath))
            {
                played = TimeSpan.FromSeconds(double.Parse(File.ReadAllText(timePath), CultureInfo.InvariantCulture));
            }

            callback(SavedGameRequestStatus.Success, new SavedGameMetadata(filename, played));
        }

        /// <summary>
        /// A game that was never committed reads as an empty array.
        /// </summary>
        public void ReadBinaryData(ISavedGameMetadata game, Action<SavedGameRequestStatus, byte[]> callback)
        {
            if (!_platform.IsAuthenticated())
            {
                callback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }

            string path = GetPath(game.Filename);
            callback(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
        }

        /// <summary>
        /// The callback may be null (a save nobody waits for).
        /// </summary>
        public void CommitUpdate(ISavedGameMetadata game, TimeSpan totalTimePlayed, byte[] data,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            SavedGameRequestStatus status = SavedGameRequestStatus.Success;
            ISavedGameMetadata committed = null;
            if (!_platform.IsAuthenticated())
            {
                status = SavedGameRequestStatus.AuthenticationError;
            }
            else
            {
                string path = GetPath(game.Filename);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, data);
                File.WriteAllText(path + ".time", totalTimePlayed.TotalSeconds.ToString("R", CultureInfo.InvariantCulture));
                committed = new SavedGameMetadata(game.Filename, totalTimePlayed);
            }

            if (callback != null)
            {
                callback(status, committed);
            }
        }

        private static string GetPath(string filename)
        {
            return Path.Combine(Application.persistentDataPath, "cloud", filename);
        }
    }
}

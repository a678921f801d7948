// Stand-in for Google Play Games' saved game metadata (no Play services here): what Open and CommitUpdate return.
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    internal class SavedGameMetadata : ISavedGameMetadata
    {
        private readonly string _filename;
        private readonly TimeSpan _totalTimePlayed;

        public SavedGameMetadata(string filename, TimeSpan totalTimePlayed)
        {
            _filename = filename;
            _totalTimePlayed = totalTimePlayed;
        }

        public string Filename
        {
            get { return _filename; }
        }

        public TimeSpan TotalTimePlayed
        {
            get { return _totalTimePlayed; }
        }
    }
}

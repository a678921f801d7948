// Stand-in for Google Play Games' ISavedGameMetadata (no Play services here): name and played time of a saved game.
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameMetadata
    {
        string Filename { get; }

        TimeSpan TotalTimePlayed { get; }
    }
}

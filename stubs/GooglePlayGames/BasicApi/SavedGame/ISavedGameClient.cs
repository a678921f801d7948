// Stand-in for Google Play Games' ISavedGameClient (no Play services here): open, read and commit saved games.
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameClient
    {
        void Open(string filename, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void ReadBinaryData(ISavedGameMetadata game, Action<SavedGameRequestStatus, byte[]> callback);

        void CommitUpdate(ISavedGameMetadata game, TimeSpan totalTimePlayed, byte[] data,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }
}

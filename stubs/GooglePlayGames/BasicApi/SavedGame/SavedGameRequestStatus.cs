// Stand-in for Google Play Games' SavedGameRequestStatus (no Play services here): outcome of a saved game request.
namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success = 1,
        AuthenticationError = -3
    }
}

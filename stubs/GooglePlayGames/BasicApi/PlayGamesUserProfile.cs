// Stand-in for Google Play Games' PlayGamesUserProfile (no Play services here): a player's name.
namespace GooglePlayGames.BasicApi
{
    public class PlayGamesUserProfile
    {
        private readonly string _userName;

        /// <summary>Public so that Player (Multiplayer) in the game's assembly can call it from its own constructor.</summary>
        public PlayGamesUserProfile(string displayName, string playerId, string avatarUrl)
        {
            _userName = displayName;
        }

        public string userName
        {
            get { return _userName; }
        }
    }
}

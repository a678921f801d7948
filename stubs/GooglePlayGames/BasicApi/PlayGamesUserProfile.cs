// Stand-in for Google Play Games' PlayGamesUserProfile (no Play services here): a player's name and id.
namespace GooglePlayGames.BasicApi
{
    public class PlayGamesUserProfile
    {
        private readonly string _userName;
        private readonly string _id;

        /// <summary>
        /// Public so that Player (Multiplayer) in the game's assembly can call it from its own constructor.
        /// </summary>
        public PlayGamesUserProfile(string displayName, string playerId, string avatarUrl)
        {
            _userName = displayName;
            _id = playerId;
        }

        public string userName
        {
            get { return _userName; }
        }

        public string id
        {
            get { return _id; }
        }
    }
}

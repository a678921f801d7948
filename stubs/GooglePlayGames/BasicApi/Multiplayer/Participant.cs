// Stand-in for Google Play Games' Participant (no Play services here): a member of a real-time room.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Player is typed as its base PlayGamesUserProfile: the Player class lives in the game's
    /// assembly, which this one cannot see.
    /// </summary>
    public class Participant
    {
        private readonly string _displayName;
        private readonly string _participantId;
        private readonly PlayGamesUserProfile _player;

        public Participant(string displayName, string participantId, PlayGamesUserProfile player)
        {
            _displayName = displayName;
            _participantId = participantId;
            _player = player;
        }

        public string DisplayName
        {
            get { return _displayName; }
        }

        public string ParticipantId
        {
            get { return _participantId; }
        }

        public PlayGamesUserProfile Player
        {
            get { return _player; }
        }
    }
}

// Stand-in for Google Play Games' Participant (no Play services here): a member of a real-time room.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Participant
    {
        public string DisplayName { get; }
    }
}

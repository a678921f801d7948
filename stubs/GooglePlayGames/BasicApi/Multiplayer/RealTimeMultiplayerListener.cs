// Stand-in for Google Play Games' RealTimeMultiplayerListener (no Play services here): events of a real-time room.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public interface RealTimeMultiplayerListener
    {
        void OnRoomSetupProgress(float percent);

        void OnRoomConnected(bool success);

        void OnLeftRoom();

        void OnParticipantLeft(Participant participant);

        void OnPeersConnected(string[] participantIds);

        void OnPeersDisconnected(string[] participantIds);

        void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
    }
}

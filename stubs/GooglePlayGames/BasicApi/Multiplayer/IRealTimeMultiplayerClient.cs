// Stand-in for Google Play Games' IRealTimeMultiplayerClient (no Play services here): quick match rooms.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public interface IRealTimeMultiplayerClient
    {
        void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener);

        void LeaveRoom();

        void SendMessageToAll(bool reliable, byte[] data);

        bool IsRoomConnected();
    }
}

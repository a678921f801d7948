// Stand-in for Google Play Games' real-time multiplayer (no server here): a room that never finds another player.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// CreateQuickGame opens a room that stays at 0% setup and never connects. LeaveRoom closes it
    /// and tells its listener. Messages have no peers to go to.
    /// </summary>
    internal class OfflineRealTimeMultiplayerClient : IRealTimeMultiplayerClient
    {
        private RealTimeMultiplayerListener _listener;

        public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener)
        {
            _listener = listener;
            _listener.OnRoomSetupProgress(0f);
        }

        public void LeaveRoom()
        {
            if (_listener == null)
            {
                return;
            }

            RealTimeMultiplayerListener listener = _listener;
            _listener = null;
            listener.OnLeftRoom();
        }

        public void SendMessageToAll(bool reliable, byte[] data)
        {
        }

        public bool IsRoomConnected()
        {
            return false;
        }
    }
}

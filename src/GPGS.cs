/*
 * Wraps Google Play Games for sign-in, one cloud saved game and the real-time room of an online
 * match. Init activates the platform and sets the flag that Log checks, so failures are logged
 * only when Init was given isDebug. The saved game has a fixed order: LoadGameData opens it and
 * keeps its metadata in GameData, and ReadGameDataBytes and SaveGameData both pass that metadata
 * on. Outgoing NetMessages are serialized by GameDataService and sent to the room. RoomListener
 * deserializes incoming bytes back into NetMessages and raises them, along with departures,
 * through the two static events.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

/// <summary>
/// The game's wrapper of Google Play Games: sign-in, the cloud copy of the save ("player.gd") and
/// the real-time room of an online match.
/// </summary>
public static class GPGS
{
    private const string SaveName = "player.gd";

    /// <summary>
    /// One listener is shared by every room CreateRoom makes, so subscribers to the static events
    /// hear from whichever room is current.
    /// </summary>
    private static readonly RoomListener _roomListener = new RoomListener();
    private static bool _isDebug;

    public static event Action<NetMessage> MessageReceived;
    public static event Action<string> PlayerLeft;

    /// <summary>
    /// The opened saved game; null until LoadGameData succeeds, then renewed by each save.
    /// </summary>
    public static ISavedGameMetadata GameData { get; private set; }

    public static bool IsLogined { get { return PlayGamesPlatform.Instance.IsAuthenticated(); } }

    public static string PlayerName { get { return PlayGamesPlatform.Instance.localUser.userName; } }

    public static bool IsRoomConnected { get { return PlayGamesPlatform.Instance.RealTime.IsRoomConnected(); } }

    /// <summary>
    /// Activates the platform. With isDebug the failures and room events are logged.
    /// </summary>
    public static void Init(bool isDebug)
    {
        _isDebug = isDebug;
        PlayGamesPlatform.Activate();
    }

    public static void Login(Action<bool> callback)
    {
        PlayGamesPlatform.Instance.Authenticate(success =>
        {
            if (!success)
            {
                Log("Login failed");
            }

            callback(success);
        });
    }

    public static void LoadGameData(Action<SavedGameRequestStatus> callback)
    {
        PlayGamesPlatform.Instance.SavedGame.Open(SaveName, (status, metadata) =>
        {
            // Only a successful open replaces GameData; after a failed open it keeps its previous
            // value, which is null if no open has succeeded yet.
            if (status == SavedGameRequestStatus.Success)
            {
                GameData = metadata;
            }
            else
            {
                Log("Open " + SaveName + ": " + status);
            }

            callback(status);
        });
    }

    public static void ReadGameDataBytes(Action<SavedGameRequestStatus, byte[]> callback)
    {
        // Reads through the metadata from the last successful open or commit; the bytes are handed
        // on unchanged, even when the status is not Success.
        PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(GameData, (status, bytes) =>
        {
            if (status != SavedGameRequestStatus.Success)
            {
                Log("Read " + SaveName + ": " + status);
            }

            callback(status, bytes);
        });
    }

    /// <param name="callback">May be null.</param>
    public static void SaveGameData(byte[] data, TimeSpan playedTime, Action<SavedGameRequestStatus> callback)
    {
        PlayGamesPlatform.Instance.SavedGame.CommitUpdate(GameData, playedTime, data, (status, metadata) =>
        {
            if (status == SavedGameRequestStatus.Success)
            {
                // Each successful commit stores the metadata it returns, and the next read or save
                // uses that. After a failed commit, GameData keeps the previous metadata.
                GameData = metadata;
            }
            else
            {
                Log("Save " + SaveName + ": " + status);
            }

            if (callback != null)
            {
                callback(status);
            }
        });
    }

    /// <summary>
    /// Starts a quick game for exactly this many opponents; IsRoomConnected tells how it went.
    /// </summary>
    public static void CreateRoom(uint opponents)
    {
        // Minimum and maximum are both set to opponents, so the room fills to exactly that count:
        // CreateRoom(1) asks for a two-player room with one opponent.
        PlayGamesPlatform.Instance.RealTime.CreateQuickGame(opponents, opponents, 0, _roomListener);
    }

    public static void LeaveRoom()
    {
        PlayGamesPlatform.Instance.RealTime.LeaveRoom();
    }

    public static void SendMessage(NetMessage message)
    {
        // The true argument requests reliable delivery to the other participants; the sender does
        // not receive its own message.
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(true, GameDataService.Serialize(message));
    }

    private static void Log(string text)
    {
        if (_isDebug)
        {
            Debug.Log("GPGS: " + text);
        }
    }

    /// <summary>
    /// Turns the room's callbacks into GPGS's events.
    /// </summary>
    private class RoomListener : RealTimeMultiplayerListener
    {
        public void OnRoomSetupProgress(float percent)
        {
        }

        public void OnRoomConnected(bool success)
        {
            Log("Room connected: " + success);
        }

        public void OnLeftRoom()
        {
        }

        public void OnParticipantLeft(Participant participant)
        {
            Log("Player left: " + participant.DisplayName);
            // Without subscribers the event is null, so it is checked before it is raised.
            if (PlayerLeft != null)
            {
                PlayerLeft(participant.DisplayName);
            }
        }

        public void OnPeersConnected(string[] participantIds)
        {
        }

        public void OnPeersDisconnected(string[] participantIds)
        {
        }

        public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
        {
            NetMessage message = GameDataService.Deserialize<NetMessage>(data);
            // A message that deserializes to null is not raised, and no event is raised when
            // nobody is subscribed.
            if (message != null && MessageReceived != null)
            {
                MessageReceived(message);
            }
        }
    }
}

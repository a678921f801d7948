// Stand-in for Google Play Games' PlayGamesPlatform (no Play services here): a local player who always signs in.
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

namespace GooglePlayGames
{
    /// <summary>
    /// The instance (and with it the sign-in) is dropped when the engine is reset, as on a new
    /// start of the app.
    /// </summary>
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform _instance;

        private readonly PlayGamesUserProfile _localUser;
        private readonly ISavedGameClient _savedGame;
        private readonly IRealTimeMultiplayerClient _realTime;
        private bool _isAuthenticated;

        static PlayGamesPlatform()
        {
            Engine.ResetDone += () => _instance = null;
        }

        private PlayGamesPlatform()
        {
            _localUser = new PlayGamesUserProfile("Player", "local", string.Empty);
            _savedGame = new FileSavedGameClient(this);
            _realTime = new OfflineRealTimeMultiplayerClient();
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PlayGamesPlatform();
                }

                return _instance;
            }
        }

        public static void Activate()
        {
            if (_instance == null)
            {
                _instance = new PlayGamesPlatform();
            }
        }

        public PlayGamesUserProfile localUser
        {
            get { return _localUser; }
        }

        public ISavedGameClient SavedGame
        {
            get { return _savedGame; }
        }

        public IRealTimeMultiplayerClient RealTime
        {
            get { return _realTime; }
        }

        /// <summary>
        /// The local player always signs in; the callback is called at once.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            _isAuthenticated = true;
            if (callback != null)
            {
                callback(true);
            }
        }

        public bool IsAuthenticated()
        {
            return _isAuthenticated;
        }
    }
}

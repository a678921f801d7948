using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The match in a location: offline with the goals panel (GamePanel starts it), the tutorial
/// steps (App.IsTutorial), or an online match that starts by itself (App.IsOnline). Counts the
/// score, the time and the skill, and saves what a match changes.
/// </summary>
public class Game : MonoBehaviour
{
    // Seconds between two scored balls of a bot.
    private const float _botMinScoreTime = 2f;
    private const float _botMaxScoreTime = 6f;
    // Seconds a bot takes to answer the results.
    private const float _botMinAnswerTime = 1f;
    private const float _botMaxAnswerTime = 4f;
    // Percent chance that a bot leaves after a match instead of asking for a rematch.
    private const float _botLeaveChance = 10f;

    // What a bot's scored ball did: Board and Hoop twice as often as the rest.
    private static readonly BallScoreType[] _botScoreTypes =
    {
        BallScoreType.Board, BallScoreType.Board, BallScoreType.Hoop, BallScoreType.Hoop,
        BallScoreType.Clean, BallScoreType.Clean, BallScoreType.Ball, BallScoreType.Ground
    };

    [SerializeField] private BallThrower _thrower;

    [SerializeField] private GamePanel _gamePanel;

    [SerializeField] [Space] private Text _scoreText;

    [SerializeField] private Text _timeText;

    [SerializeField] private Text _ballScoreText;

    [SerializeField] private Button _skillButton;

    [SerializeField] private SkillImage _skillImage;

    [SerializeField] [Space] private GameObject _tutorialPanel;

    [SerializeField] private Text _tutorialText;

    [SerializeField] private Button _tutorialButton;

    [SerializeField] [Space] private ResultPlayerItem _playerItem;

    [SerializeField] private GameObject _resultsPanel;

    [SerializeField] private ResultPlayerItem _resultItem;

    [SerializeField] private Button _restartButton;

    [SerializeField] private Button _exitButton;

    private bool _isPlaying;
    private float _time;
    private int _maxBallPoints;
    // The score and the balls of the running part (the match, or its bonus part) alone.
    private int _partStartScore;
    private BallsHistory _partHistory;

    private Skill _skill;
    private bool _isSkillUsed;
    private int _skillBalls;
    private float _skillTime;

    private List<TutorialType> _tutorialSteps;
    private Tutorial _tutorial;

    private NetPlayer _localPlayer;
    private readonly List<NetPlayer> _players = new List<NetPlayer>();
    private readonly Dictionary<NetPlayer, ResultPlayerItem> _playerItems = new Dictionary<NetPlayer, ResultPlayerItem>();
    private readonly Dictionary<NetPlayer, ResultPlayerItem> _resultItems = new Dictionary<NetPlayer, ResultPlayerItem>();
    private readonly HashSet<NetPlayer> _restartPlayers = new HashSet<NetPlayer>();
    private readonly HashSet<NetPlayer> _leftPlayers = new HashSet<NetPlayer>();

    public static Game Instance { get; private set; }

    /// <summary>
    /// Set by the video button: the next StartGame adds App.BonusMatchTime to the match just
    /// ended, keeping its score and balls. Cleared when the bonus part ends.
    /// </summary>
    public bool IsBonusTime { get; set; }

    public int Score { get; private set; }

    public BallsHistory BallsHistory { get; private set; }

    private void Awake()
    {
        Instance = this;

        // Done before GamePanel wakes: the tutorial and online matches have no goals panel.
        if (App.IsTutorial || App.IsOnline)
        {
            _gamePanel.gameObject.SetActive(false);
        }

        _playerItem.gameObject.SetActive(false);
        _resultItem.gameObject.SetActive(false);
        SetTutorialVisible(false);
        SetResultsVisible(false);
        _skillButton.interactable = false;

        _thrower.BallThrowed += OnBallThrowed;
        _thrower.BallScored += OnBallScored;
        _thrower.BallMissed += OnBallMissed;
        _thrower.BallHited += OnBallHited;

        _skillButton.onClick.AddListener(UseSkill);
        _tutorialButton.onClick.AddListener(() =>
        {
            // The player takes over the throws.
            _thrower.ClearTutorialBall();
            _thrower.IsEnabled = true;
            SetTutorialVisible(false);
        });
        _restartButton.onClick.AddListener(() =>
        {
            _restartButton.interactable = false;
            var message = new NetMessage(NetMessageType.WantRestart, _localPlayer.Name);
            GPGS.SendMessage(message);
            OnMessage(message);
        });
        _exitButton.onClick.AddListener(() =>
        {
            // App.IsOnline stays set, so the menu opens the online screen.
            GPGS.LeaveRoom();
            SceneLoader.LoadScene("Menu");
        });

        if (App.IsOnline)
        {
            GPGS.MessageReceived += OnMessage;
            GPGS.PlayerLeft += OnPlayerLeft;
        }
    }

    private void Start()
    {
        _skill = App.Skills[BaseGameData<PlayerData>.Cached.Skill];
        _skillImage.Init(_skill);

        if (App.IsTutorial)
        {
            StartTutorial();
            return;
        }

        _time = App.MatchTime;
        UpdateHud();

        if (App.IsOnline)
        {
            _localPlayer = new NetPlayer(GPGS.PlayerName, BaseGameData<PlayerData>.Cached.Avatar) { NameColor = Color.yellow };
            AddPlayer(_localPlayer);
            foreach (var player in App.NetPlayers)
            {
                AddPlayer(player);
            }

            StartGame();
        }
    }

    private void Update()
    {
        if (!_isPlaying)
        {
            return;
        }

        if (_skillTime > 0f)
        {
            _skillTime -= Time.deltaTime;
        }

        _time -= Time.deltaTime;
        if (_time <= 0f)
        {
            _time = 0f;
            EndGame();
        }

        UpdateHud();
    }

    private void OnDestroy()
    {
        GPGS.MessageReceived -= OnMessage;
        GPGS.PlayerLeft -= OnPlayerLeft;
    }

    public void StartGame()
    {
        // Before any match (the panel's first video) the bonus starts an ordinary match.
        if (IsBonusTime && BallsHistory != null)
        {
            _time = App.BonusMatchTime;
        }
        else
        {
            IsBonusTime = false;
            Score = 0;
            BallsHistory = new BallsHistory();
            _maxBallPoints = 0;
            _time = App.MatchTime;
            _isSkillUsed = false;
        }

        _partStartScore = Score;
        _partHistory = new BallsHistory();
        _ballScoreText.text = string.Empty;
        _skillButton.interactable = !_isSkillUsed;
        _isPlaying = true;
        _thrower.IsEnabled = true;
        UpdateHud();

        if (App.IsOnline)
        {
            StartOnlineMatch();
        }
    }

    /// <summary>
    /// The one way news of the other players comes in: GPGS's room and the bots both call it.
    /// Init: a player not known yet joins (Data: its AvatarInfo); Score: Data is the sender's total;
    /// WantRestart: the sender wants a rematch; UpdateLevel: Data is the sender's new level.
    /// </summary>
    private void OnMessage(NetMessage message)
    {
        var player = _players.FirstOrDefault(p => p.Name == message.PlayerName);
        if (message.Type == NetMessageType.Init)
        {
            var avatar = message.Data as AvatarInfo;
            if (player == null && avatar != null)
            {
                AddPlayer(new NetPlayer(message.PlayerName, avatar));
            }

            return;
        }

        if (player == null)
        {
            return;
        }

        ResultPlayerItem resultItem;
        _resultItems.TryGetValue(player, out resultItem);
        switch (message.Type)
        {
            case NetMessageType.Score:
                player.Score = Convert.ToInt32(message.Data);
                _playerItems[player].Init(player, false);
                break;
            case NetMessageType.WantRestart:
                _restartPlayers.Add(player);
                if (resultItem != null)
                {
                    resultItem.SetRestart();
                }

                TryRematch();
                break;
            case NetMessageType.UpdateLevel:
                player.Avatar.Level = Convert.ToInt32(message.Data);
                _playerItems[player].UpdateLevel(player.Avatar.Level);
                if (resultItem != null)
                {
                    resultItem.UpdateLevel(player.Avatar.Level);
                }

                break;
        }
    }

    private void EndGame()
    {
        _isPlaying = false;
        _thrower.IsEnabled = false;
        _thrower.SetNormalBall();
        _skillBalls = 0;
        _skillTime = 0f;
        _skillButton.interactable = false;

        // Balls still in the air belong to the match that ended, not to the next one.
        foreach (var ball in _thrower.GetComponentsInChildren<Ball>())
        {
            ball.Disable();
        }

        // The bonus part is no match of its own.
        var isNewMatch = !IsBonusTime;
        IsBonusTime = false;

        NetPlayer winner = App.IsOnline ? GetWinner() : null;
        SaveMatch(isNewMatch, winner != null && winner == _localPlayer);

        if (!App.IsOnline)
        {
            _gamePanel.ShowOnEnd();
            return;
        }

        ShowResults(winner);

        if (App.IsRatingMatch)
        {
            var message = new NetMessage(NetMessageType.UpdateLevel, _localPlayer.Name, BaseGameData<PlayerData>.Cached.Level);
            GPGS.SendMessage(message);
            OnMessage(message);
        }
    }

    /// <summary>
    /// One save for the end of a match or of its bonus part: statistics, daily goal progress and,
    /// online, the match counts and the rating XP.
    /// </summary>
    private void SaveMatch(bool isNewMatch, bool isWin)
    {
        var partScore = Score - _partStartScore;
        var opponentLevel = App.IsOnline ? GetOpponentLevel() : 0;

        BaseGameData<PlayerData>.Save(data =>
        {
            data.SetStatistics(StatisticsType.MaxScore, Mathf.Max(data.GetStatistics(StatisticsType.MaxScore), Score));
            data.SetStatistics(StatisticsType.MaxScoredBalls, Mathf.Max(data.GetStatistics(StatisticsType.MaxScoredBalls), BallsHistory.Scored));
            data.SetStatistics(StatisticsType.MaxBallScore, Mathf.Max(data.GetStatistics(StatisticsType.MaxBallScore), _maxBallPoints));
            if (isNewMatch)
            {
                data.SetStatistics(StatisticsType.Matches, 1, true);
                data.RateUsMatches++;
            }

            foreach (var goal in App.DailyGoals)
            {
                long value = data.DailyGoalsValues[goal.Index];
                // A claimed goal keeps int.MaxValue.
                if (value == int.MaxValue)
                {
                    continue;
                }

                switch (goal.Type)
                {
                    case DailyGoalType.Points:
                        value += partScore;
                        break;
                    case DailyGoalType.Balls:
                        value += _partHistory.GetCount(goal.BallTypes);
                        break;
                    case DailyGoalType.Matches:
                        value += isNewMatch ? 1 : 0;
                        break;
                    case DailyGoalType.Wins:
                        value += isWin ? 1 : 0;
                        break;
                }

                // Progress never reaches int.MaxValue, the claimed mark.
                data.DailyGoalsValues[goal.Index] = (int)Math.Min(value, int.MaxValue - 1L);
            }

            if (!App.IsOnline)
            {
                return;
            }

            data.SetStatistics(StatisticsType.OnlineMatches, 1, true);
            if (!App.IsRatingMatch)
            {
                return;
            }

            // The loss saved at the start is replaced by the real result.
            data.CarmaXp = 0;
            data.AddXp(App.GetMatchXp(data.Level, opponentLevel, isWin));
            data.SetStatistics(StatisticsType.RatingMatches, 1, true);
            if (isWin)
            {
                data.SetStatistics(StatisticsType.RatingMatchesWins, 1, true);
            }
        });
    }

    private void UpdateHud()
    {
        _scoreText.text = Score.ToString();
        _timeText.text = ((int)Math.Ceiling(_time)).ToString();
    }

    #region Balls

    private void OnBallThrowed(Ball ball)
    {
        // A ball skill lasts for Count thrown bonus balls; the next ball is created after this.
        if (!ball.IsBonus || _skillBalls == 0)
        {
            return;
        }

        _skillBalls--;
        if (_skillBalls == 0)
        {
            _thrower.SetNormalBall();
        }
    }

    private void OnBallScored(Ball ball)
    {
        // The tutorial's demo balls never count.
        if (ball.IsTutorial)
        {
            return;
        }

        if (App.IsTutorial)
        {
            OnTutorialBallScored(ball);
            return;
        }

        if (!_isPlaying)
        {
            return;
        }

        var points = GetPoints(ball);
        Score += points;
        _maxBallPoints = Mathf.Max(_maxBallPoints, points);
        BallsHistory.Add(ball);
        _partHistory.Add(ball);
        _ballScoreText.text = App.GetBallScoresText(ball, points);
        UpdateHud();

        if (App.IsOnline)
        {
            var message = new NetMessage(NetMessageType.Score, _localPlayer.Name, Score);
            GPGS.SendMessage(message);
            OnMessage(message);
        }
    }

    private void OnBallMissed(Ball ball)
    {
        if (ball.IsTutorial || App.IsTutorial || !_isPlaying)
        {
            return;
        }

        BallsHistory.AddMissed();
        _partHistory.AddMissed();
    }

    private void OnBallHited(Ball ball, Collider other, float velocity)
    {
        if (Enum.IsDefined(typeof(BallBounceType), other.tag))
        {
            AudioManager.PlayBounce((BallBounceType)Enum.Parse(typeof(BallBounceType), other.tag), velocity);
        }
    }

    /// <summary>
    /// The ball's points with the bonus of a running duration skill.
    /// </summary>
    private int GetPoints(Ball ball)
    {
        var points = App.GetBallPoints(ball.ScoreTypes);
        if (_skillTime > 0f)
        {
            if (_skill.Type == SkillType.ScoreMultiplier)
            {
                points *= _skill.Value;
            }
            else if (_skill.Type == SkillType.BallScoreTypeCoeff && ball.ScoreTypes.Contains(_skill.BallScoreType))
            {
                // Value is a percent: 300 makes three times the points.
                points = points * _skill.Value / 100;
            }
        }

        return points;
    }

    #endregion

    #region Skill

    /// <summary>
    /// Once per match: a ball skill for the next Count thrown bonus balls, any other for Count
    /// seconds.
    /// </summary>
    private void UseSkill()
    {
        if (!_isPlaying || _isSkillUsed)
        {
            return;
        }

        _isSkillUsed = true;
        _skillButton.interactable = false;
        switch (_skill.Type)
        {
            case SkillType.SniperBall:
                _thrower.SetSniperBall(_skill.Value);
                _skillBalls = _skill.Count;
                break;
            case SkillType.MultiBall:
                _thrower.SetMultiBall(_skill.Value);
                _skillBalls = _skill.Count;
                break;
            default:
                _skillTime = _skill.Count;
                break;
        }
    }

    #endregion

    #region Tutorial

    private void StartTutorial()
    {
        // Sorted by value: First (-1) comes before Board (0).
        _tutorialSteps = Enum.GetValues(typeof(TutorialType)).Cast<TutorialType>().OrderBy(t => t).ToList();

        // From the first step not done yet; from the beginning again when all are done.
        var completed = BaseGameData<PlayerData>.Cached.CompletedTutorials;
        var index = _tutorialSteps.FindIndex(t => !completed.Contains(t));
        ShowTutorialStep(_tutorialSteps[Mathf.Max(index, 0)]);
    }

    /// <summary>
    /// Shows the step's text and demonstrates its throw until the player presses the panel.
    /// </summary>
    private void ShowTutorialStep(TutorialType type)
    {
        _tutorial = new Tutorial(type);
        _tutorialText.text = _tutorial.Text;
        SetTutorialVisible(true);

        _thrower.IsEnabled = false;
        _thrower.SetTutorialBall(_tutorial.Aim);
    }

    private void OnTutorialBallScored(Ball ball)
    {
        // Balls landing after the step is over do not count for the next one.
        if (!_thrower.IsEnabled)
        {
            return;
        }

        _ballScoreText.text = App.GetBallScoresText(ball, App.GetBallPoints(ball.ScoreTypes));

        // TutorialType shares its numbers with BallScoreType; First takes any scored ball.
        if (_tutorial.Type != TutorialType.First && !ball.ScoreTypes.Contains((BallScoreType)(int)_tutorial.Type))
        {
            return;
        }

        var type = _tutorial.Type;
        BaseGameData<PlayerData>.Save(data =>
        {
            if (!data.CompletedTutorials.Contains(type))
            {
                data.CompletedTutorials.Add(type);
            }
        });

        var next = _tutorialSteps.IndexOf(type) + 1;
        if (next < _tutorialSteps.Count)
        {
            ShowTutorialStep(_tutorialSteps[next]);
            return;
        }

        _thrower.IsEnabled = false;
        App.IsTutorial = false;
        SceneLoader.LoadScene("Menu");
    }

    private void SetTutorialVisible(bool isVisible)
    {
        _tutorialPanel.SetActive(isVisible);
        _tutorialText.gameObject.SetActive(isVisible);
        _tutorialButton.gameObject.SetActive(isVisible);
    }

    #endregion

    #region Online

    private void AddPlayer(NetPlayer player)
    {
        // A colour left unset would be transparent.
        if (player.NameColor.a == 0f)
        {
            player.NameColor = Color.white;
        }

        var item = Instantiate(_playerItem, _playerItem.transform.parent);
        item.gameObject.SetActive(true);
        item.Init(player, false);
        _players.Add(player);
        _playerItems.Add(player, item);
    }

    /// <summary>
    /// The online part of StartGame (the first match and every rematch).
    /// </summary>
    private void StartOnlineMatch()
    {
        // Who left is out of the rematch.
        foreach (var player in _leftPlayers)
        {
            Destroy(_playerItems[player].gameObject);
            _playerItems.Remove(player);
            _players.Remove(player);
        }

        foreach (var item in _resultItems.Values)
        {
            Destroy(item.gameObject);
        }

        _leftPlayers.Clear();
        _restartPlayers.Clear();
        _resultItems.Clear();
        SetResultsVisible(false);

        foreach (var player in _players)
        {
            player.Score = 0;
            _playerItems[player].Init(player, false);
            if (player.IsBot)
            {
                StartCoroutine(PlayBot(player));
            }
        }

        if (App.IsRatingMatch)
        {
            // Saved as a loss until the match ends, so leaving it costs XP at the next start.
            var opponentLevel = GetOpponentLevel();
            BaseGameData<PlayerData>.Save(data =>
            {
                data.CarmaXp = App.GetMatchXp(data.Level, opponentLevel, false);
            });
        }

        GPGS.SendMessage(new NetMessage(NetMessageType.Init, _localPlayer.Name, _localPlayer.Avatar));
    }

    /// <summary>
    /// A bot scores at random times while the match runs, then asks for a rematch or leaves.
    /// </summary>
    private IEnumerator PlayBot(NetPlayer bot)
    {
        while (true)
        {
            yield return new WaitForSeconds(VGRandom.Range(_botMinScoreTime, _botMaxScoreTime));
            if (!_isPlaying)
            {
                break;
            }

            var scoreTypes = new BallScoreTypes();
            scoreTypes.Add(_botScoreTypes.GetRandom());
            OnMessage(new NetMessage(NetMessageType.Score, bot.Name, bot.Score + App.GetBallPoints(scoreTypes)));
        }

        yield return new WaitForSeconds(VGRandom.Range(_botMinAnswerTime, _botMaxAnswerTime));
        if (VGRandom.Chance(_botLeaveChance))
        {
            OnPlayerLeft(bot.Name);
        }
        else
        {
            OnMessage(new NetMessage(NetMessageType.WantRestart, bot.Name));
        }
    }

    private void OnPlayerLeft(string playerName)
    {
        var player = _players.FirstOrDefault(p => p.Name == playerName);
        if (player == null || player == _localPlayer || !_leftPlayers.Add(player))
        {
            return;
        }

        _playerItems[player].SetLeft();
        ResultPlayerItem resultItem;
        if (_resultItems.TryGetValue(player, out resultItem))
        {
            resultItem.SetLeft();
        }

        TryRematch();
    }

    /// <summary>
    /// A rematch starts once everyone still here wants it.
    /// </summary>
    private void TryRematch()
    {
        if (_isPlaying || !_resultsPanel.activeSelf)
        {
            return;
        }

        if (_players.All(p => _leftPlayers.Contains(p) || _restartPlayers.Contains(p)))
        {
            StartGame();
        }
    }

    /// <summary>
    /// The one with the most points among those who stayed; a draw at the top has no winner.
    /// </summary>
    private NetPlayer GetWinner()
    {
        var players = _players.Where(p => !_leftPlayers.Contains(p)).OrderByDescending(p => p.Score).ToList();
        if (players.Count > 1 && players[0].Score == players[1].Score)
        {
            return null;
        }

        return players[0];
    }

    /// <summary>
    /// The strongest opponent's level (the player's own when no opponent is left).
    /// </summary>
    private int GetOpponentLevel()
    {
        return _players.Where(p => p != _localPlayer).Select(p => p.Avatar.Level)
            .DefaultIfEmpty(BaseGameData<PlayerData>.Cached.Level).Max();
    }

    private void ShowResults(NetPlayer winner)
    {
        SetResultsVisible(true);
        _restartButton.interactable = true;

        foreach (var player in _players.OrderByDescending(p => p.Score))
        {
            var item = Instantiate(_resultItem, _resultsPanel.transform);
            item.gameObject.SetActive(true);
            item.Init(player, player == winner);
            if (_restartPlayers.Contains(player))
            {
                item.SetRestart();
            }

            if (_leftPlayers.Contains(player))
            {
                item.SetLeft();
            }

            _resultItems.Add(player, item);
        }
    }

    private void SetResultsVisible(bool isVisible)
    {
        _resultsPanel.SetActive(isVisible);
        _restartButton.gameObject.SetActive(isVisible);
        _exitButton.gameObject.SetActive(isVisible);
    }

    #endregion
}

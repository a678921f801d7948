/*
 * Static hub for a basketball-style game: it holds the fixed tables (points per hit type, an
 * ordered list of progression goals, the skill list) and the tuning constants, and it carries
 * session state between scenes. Init must run first: it hooks local saves to Google Play Games
 * cloud uploads, starts the cloud login chain, publishes the skills, sets goal rewards and counts
 * avatar sprites. The login chain leaves downloaded cloud data in _cloudPlayerData, and
 * CheckCloudSave later consumes it once. Progression goals are handed out in array order through
 * PlayerData.GoalIndex. Daily goals are rebuilt from a saved seed. GetBallPoints feeds both the
 * hit text and the daily goal targets.
 */
using DG.Tweening;
using GooglePlayGames.BasicApi.SavedGame;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using UnityEngine;
using VELVADOR.Serialization;

/// <summary>
/// Игровой API
/// </summary>
public static class App
{
    /// <summary>
    /// Очки за попадание в определенное место
    /// </summary>
    static readonly Dictionary<BallScoreType, SInt> _scorePoints = new Dictionary<BallScoreType, SInt>()
    {
        { BallScoreType.Board, 2 },
        { BallScoreType.Hoop, 2 },
        { BallScoreType.Clean, 10 },
        { BallScoreType.Ball, 5 },
        { BallScoreType.Ground, 20 },
        { BallScoreType.Hang, 30 }
    };
    /// <summary>
    /// Цели
    /// </summary>
    static readonly Goal[] _goals = new Goal[]
    {
        new Goal(GoalType.Balls, 3),
        new Goal(GoalType.Points, 15),
        new Goal(GoalType.Balls, 2, BallScoreType.Board),

        new Goal(GoalType.Balls, 5),
        new Goal(GoalType.Balls, 2, BallScoreType.Hoop),
        new Goal(GoalType.Points, 25),

        new Goal(GoalType.Balls, 1, BallScoreType.Clean),
        new Goal(GoalType.BallsInARow, 2),
        new Goal(GoalType.Accuracy, 15, 5),

        new Goal(GoalType.Balls, 5),
        new Goal(GoalType.Balls, 5, BallScoreType.Board),
        new Goal(GoalType.Points, 50),

        new Goal(GoalType.Balls, 2, BallScoreType.Clean),
        new Goal(GoalType.Accuracy, 20, 5),
        new Goal(GoalType.BallsInARow, 2, BallScoreType.Board),

        new Goal(GoalType.Points, 75),
        new Goal(GoalType.Balls, 8),
        new Goal(GoalType.Accuracy, 20, 10),

        new Goal(GoalType.BallsInARow, 2, BallScoreType.Hoop),
        new Goal(GoalType.Balls, 1, BallScoreType.Ball),
        new Goal(GoalType.Balls, 10),

        new Goal(GoalType.Points, 100),
        new Goal(GoalType.Balls, 1, BallScoreType.Ground),
        new Goal(GoalType.Balls, 5, BallScoreType.Hoop),

        new Goal(GoalType.Accuracy, 25, 10),
        new Goal(GoalType.Points, 150),
        new Goal(GoalType.Balls, 3, BallScoreType.Clean),

        new Goal(GoalType.Balls, 1, BallScoreType.Hang),
        new Goal(GoalType.BallsInARow, 3),
        new Goal(GoalType.Balls, 2, BallScoreType.Ground),

        new Goal(GoalType.Balls, 15),
        new Goal(GoalType.Points, 200),
        new Goal(GoalType.Balls, 10, BallScoreType.Board),

        new Goal(GoalType.Balls, 10, BallScoreType.Hoop),
        new Goal(GoalType.Balls, 2, new[] { BallScoreType.Board, BallScoreType.Hoop }),
        new Goal(GoalType.Balls, 5, BallScoreType.Clean),

        new Goal(GoalType.Balls, 3, BallScoreType.Ground),
        new Goal(GoalType.Balls, 2, BallScoreType.Hang),
        new Goal(GoalType.Accuracy, 30, 15),

        new Goal(GoalType.BallsInARow, 2, BallScoreType.Clean),
        new Goal(GoalType.Balls, 20),
        new Goal(GoalType.Points, 300),

        new Goal(GoalType.Balls, 2, BallScoreType.Ball),
        new Goal(GoalType.Balls, 4, new[] { BallScoreType.Board, BallScoreType.Hoop }),
        new Goal(GoalType.Accuracy, 40, 15),

        new Goal(GoalType.Balls, 1, new[] { BallScoreType.Hang, BallScoreType.Clean }),
        new Goal(GoalType.BallsInARow, 4),
        new Goal(GoalType.Balls, 7, BallScoreType.Clean),

        new Goal(GoalType.Balls, 4, BallScoreType.Ground),
        new Goal(GoalType.Balls, 3, BallScoreType.Hang),
        new Goal(GoalType.Balls, 25),

        new Goal(GoalType.Points, 400),
        new Goal(GoalType.Balls, 15, BallScoreType.Board),
        new Goal(GoalType.Balls, 4, new[] { BallScoreType.Ground, BallScoreType.Board }),

        new Goal(GoalType.BallsInARow, 3, BallScoreType.Board),
        new Goal(GoalType.Balls, 15, BallScoreType.Hoop),
        new Goal(GoalType.Balls, 2, new[] { BallScoreType.Ball, BallScoreType.Board }),

        new Goal(GoalType.Accuracy, 40, 20),
        new Goal(GoalType.Balls, 3, BallScoreType.Ball),
        new Goal(GoalType.BallsInARow, 3, BallScoreType.Hoop),

        new Goal(GoalType.Balls, 27),
        new Goal(GoalType.Points, 500),
        new Goal(GoalType.Balls, 10, BallScoreType.Clean),

        new Goal(GoalType.Balls, 2, new[] { BallScoreType.Ground, BallScoreType.Hang }),
        new Goal(GoalType.BallsInARow, 3, BallScoreType.Clean),
        new Goal(GoalType.Balls, 6, BallScoreType.Ground),

        new Goal(GoalType.Balls, 1, new[] { BallScoreType.Ball, BallScoreType.Clean }),
        new Goal(GoalType.Accuracy, 50, 20),
        new Goal(GoalType.Balls, 4, BallScoreType.Hang),

        new Goal(GoalType.BallsInARow, 2, BallScoreType.Ground),
        new Goal(GoalType.Balls, 30),
        new Goal(GoalType.Points, 600),

        new Goal(GoalType.Balls, 6, BallScoreType.Ground),
        new Goal(GoalType.Balls, 10, new[] { BallScoreType.Board, BallScoreType.Hoop }),
        new Goal(GoalType.BallsInARow, 2, BallScoreType.Hang),

        new Goal(GoalType.Balls, 20, BallScoreType.Board),
        new Goal(GoalType.Balls, 1, new[] { BallScoreType.Ground, BallScoreType.Hang, BallScoreType.Clean }),
        new Goal(GoalType.Accuracy, 50, 25),

        new Goal(GoalType.Balls, 20, BallScoreType.Hoop),
        new Goal(GoalType.BallsInARow, 4, BallScoreType.Board),
        new Goal(GoalType.Balls, 33),

        new Goal(GoalType.Points, 700),
        new Goal(GoalType.Balls, 12, BallScoreType.Clean),
        new Goal(GoalType.Balls, 3, new[] { BallScoreType.Ground, BallScoreType.Clean }),

        new Goal(GoalType.BallsInARow, 4, BallScoreType.Hoop),
        new Goal(GoalType.Balls, 5, BallScoreType.Ball),
        new Goal(GoalType.Balls, 1, new[] { BallScoreType.Ground, BallScoreType.Hang, BallScoreType.Ball }),

        new Goal(GoalType.Accuracy, 55, 25),
        new Goal(GoalType.Balls, 5, BallScoreType.Hang),
        new Goal(GoalType.BallsInARow, 4, BallScoreType.Clean),

        new Goal(GoalType.Balls, 35),
        new Goal(GoalType.Points, 800),
        new Goal(GoalType.Balls, 8, BallScoreType.Ground),

        new Goal(GoalType.BallsInARow, 5, BallScoreType.Board),
        new Goal(GoalType.Balls, 3, new[] { BallScoreType.Hang, BallScoreType.Clean }),
        new Goal(GoalType.BallsInARow, 5, BallScoreType.Hoop),

        new Goal(GoalType.Balls, 6, BallScoreType.Hang),
        new Goal(GoalType.Accuracy, 60, 25),
        new Goal(GoalType.Balls, 3, new[] { BallScoreType.Ground, BallScoreType.Hang }),

        new Goal(GoalType.Balls, 4, new[] { BallScoreType.Ball, BallScoreType.Board })
    };
    /// <summary>
    /// Скилы
    /// </summary>
    static readonly Skill[] _skills = new Skill[]
    {
        //Tier 1

        new Skill(0, 1, SkillType.SniperBall, 2, SkillCountType.Balls, 1, BallScoreType.Board),
        
        new Skill(0, 1, SkillType.MultiBall, 3, SkillCountType.Balls, 1, BallScoreType.Board),
        
        new Skill(100, 10, SkillType.ScoreMultiplier, 3, SkillCountType.Duration, 7, BallScoreType.Board),

        new Skill(100, 10, SkillType.BallScoreTypeCoeff, 300, SkillCountType.Duration, 10, BallScoreType.Board),

        new Skill(100, 10, SkillType.BallScoreTypeCoeff, 300, SkillCountType.Duration, 10, BallScoreType.Hoop),

        //Tier 2

        new Skill(200, 20, SkillType.SniperBall, 2, SkillCountType.Balls, 2, BallScoreType.Board),

        new Skill(200, 20, SkillType.MultiBall, 3, SkillCountType.Balls, 2, BallScoreType.Board),

        new Skill(200, 20, SkillType.BallScoreTypeCoeff, 350, SkillCountType.Duration, 10, BallScoreType.Clean),

        new Skill(200, 20, SkillType.BallScoreTypeCoeff, 350, SkillCountType.Duration, 10, BallScoreType.Ball),

        new Skill(300, 30, SkillType.ScoreMultiplier, 4, SkillCountType.Duration, 7, BallScoreType.Board),

        //Tier 3

        new Skill(300, 30, SkillType.BallScoreTypeCoeff, 400, SkillCountType.Duration, 10, BallScoreType.Board),

        new Skill(300, 30, SkillType.BallScoreTypeCoeff, 400, SkillCountType.Duration, 10, BallScoreType.Hoop),

        new Skill(300, 30, SkillType.BallScoreTypeCoeff, 400, SkillCountType.Duration, 10, BallScoreType.Ground),

        new Skill(300, 30, SkillType.BallScoreTypeCoeff, 400, SkillCountType.Duration, 10, BallScoreType.Hang),

        new Skill(400, 40, SkillType.SniperBall, 3, SkillCountType.Balls, 1, BallScoreType.Board),

        new Skill(400, 40, SkillType.MultiBall, 3, SkillCountType.Balls, 3, BallScoreType.Board),

        //Tier 4

        new Skill(400, 40, SkillType.BallScoreTypeCoeff, 450, SkillCountType.Duration, 12, BallScoreType.Board),

        new Skill(400, 40, SkillType.BallScoreTypeCoeff, 450, SkillCountType.Duration, 12, BallScoreType.Hoop),

        new Skill(400, 40, SkillType.BallScoreTypeCoeff, 450, SkillCountType.Duration, 12, BallScoreType.Clean),
        
        new Skill(400, 40, SkillType.BallScoreTypeCoeff, 450, SkillCountType.Duration, 12, BallScoreType.Ball),

        //Tier 5

        new Skill(500, 50, SkillType.SniperBall, 3, SkillCountType.Balls, 2, BallScoreType.Board),

        new Skill(500, 50, SkillType.MultiBall, 3, SkillCountType.Balls, 5, BallScoreType.Board),

        new Skill(500, 50, SkillType.ScoreMultiplier, 5, SkillCountType.Duration, 10, BallScoreType.Board),

        new Skill(500, 50, SkillType.BallScoreTypeCoeff, 500, SkillCountType.Duration, 15, BallScoreType.Board),

        new Skill(500, 50, SkillType.BallScoreTypeCoeff, 500, SkillCountType.Duration, 15, BallScoreType.Hoop),

        new Skill(500, 50, SkillType.BallScoreTypeCoeff, 500, SkillCountType.Duration, 15, BallScoreType.Clean),

        new Skill(500, 50, SkillType.BallScoreTypeCoeff, 500, SkillCountType.Duration, 15, BallScoreType.Ball)
    };
    /// <summary>
    /// Идет ли сейчас авторизация в GPGS
    /// </summary>
    static bool _isGPGSLogining;
    /// <summary>
    /// Данные в облаке
    /// </summary>
    static PlayerData _cloudPlayerData;
    /// <summary>
    /// Ежедневные цели
    /// </summary>
    static DailyGoal[] _dailyGoals;
    /// <summary>
    /// Время матча в секундах
    /// </summary>
    static SInt _matchTime = 60;
    /// <summary>
    /// Время в период бонуса
    /// </summary>
    static readonly SInt _bonusMatchTime = 15;
    /// <summary>
    /// Кол-во поисков соперника, после которого обнулится Elo
    /// </summary>
    static readonly SInt _nextSearchCount = 3;
    /// <summary>
    /// Время до следующего поиска соперника
    /// </summary>
    static readonly SInt _timeToNextSearch = 10;
    /// <summary>
    /// Уровень, с которого начисляется отрицательный опыт
    /// </summary>
    static readonly SInt _minLevelToRemoveXp = 5;
    /// <summary>
    /// Срок службы уровня в матчах
    /// </summary>
    static readonly SInt _permanentLevels = 10;
    /// <summary>
    /// Максимальный уровень
    /// </summary>
    static readonly SInt _maxLevel = 99;
    /// <summary>
    /// Цена Lootbox'а в монетах
    /// </summary>
    static readonly SInt _lootBoxPrice = 100;
    /// <summary>
    /// Время недоступности после просмотра рекламы в секундах
    /// </summary>
    static readonly SInt _adsTime = 180;
    /// <summary>
    /// Коэффициент рассчета награды за ежедневные цели
    /// </summary>
    static readonly SInt _dailyGoalsRewardCoeff = 20;
    /// <summary>
    /// Задержка разброса бонусных мячей
    /// </summary>
    const float _multiBallDelay = 0.15f;
    /// <summary>
    /// Цвет бонуса скила
    /// </summary>
    static readonly Color _skillBonusColor = new Color32(255, 255, 128, 255);
    /// <summary>
    /// Цвета уровня
    /// </summary>
    static readonly Color32[] _levelColors = new Color32[]
    {
        new Color32(128, 128, 128, 255),
        new Color32(75, 100, 150, 255),
        new Color32(75, 150, 100, 255),
        new Color32(150, 100, 100, 255),
        new Color32(100, 75, 150, 255),
        new Color32(220, 175, 50, 255)
    };
    /// <summary>
    /// Цвета фона аватара
    /// </summary>
    static readonly Color32[] _avatarBackColors = new Color32[]
    {
        new Color32(20, 115, 155, 255),
        new Color32(40, 160, 150, 255),
        new Color32(105, 140, 35, 255),
        new Color32(85, 65, 120, 255),
        new Color32(180, 50, 45, 255),
        new Color32(125, 115, 115, 255),
        new Color32(200, 200, 200, 255)
    };
    /// <summary>
    /// Цвета кожи аватара
    /// </summary>
    static readonly Color32[] _avatarHeadColors = new Color32[]
    {
        new Color32(255, 255, 255, 255),
        new Color32(255, 213, 155, 255),
        new Color32(190, 153, 115, 255),
        new Color32(125, 105, 76, 255),
        new Color32(90, 75, 55, 255)
    };
    /// <summary>
    /// Цвета волос аватара
    /// </summary>
    static readonly Color32[] _avatarHairColors = new Color32[]
    {
        new Color32(36, 30, 32, 255),
        new Color32(59, 35, 18, 255),
        new Color32(105, 66, 28, 255),
        new Color32(161, 122, 85, 255),
        new Color32(230, 182, 105, 255),
        new Color32(254, 234, 189, 255),
        new Color32(234, 98, 52, 255),
        new Color32(166, 141, 190, 255),
        new Color32(145, 28, 28, 255)
    };
    /// <summary>
    /// Инициализация
    /// </summary>
    public static void Init()
    {
        // Makes Init run its body only once, so the save callback, the tweens and the
        // LanguageChanged handler are not registered a second time.
        if (IsInited)
            return;

        IsInited = true;

        // Keeps the device screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // The callback passed here gets the saved data and its bytes. It uploads only when bytes
        // exist and a cloud save has been loaded. The local play time must also be at least the
        // cloud's total, so a device with less play time never overwrites a longer cloud save.
        BaseGameData<PlayerData>.Init("player.gd", (PlayerData data, byte[] bytes) =>
        {
            if (bytes != null && GPGS.GameData != null)
                if (data.PlayedTime >= GPGS.GameData.TotalTimePlayed.TotalSeconds)
                {
                    // The local play time becomes the cloud save's total time, which is the value
                    // the comparison above reads back on later saves.
                    GPGS.SaveGameData(bytes, TimeSpan.FromSeconds(data.PlayedTime), null);
                }
        });

        // Pending CarmaXp is folded into the saved data at startup. The save is skipped when
        // nothing is pending.
        if (BaseGameData<PlayerData>.Cached.CarmaXp != 0)
            BaseGameData<PlayerData>.Save(data =>
            {
                data.ProcessCarmaXp();
            });

        // The services are initialised before GPGSLogin starts its asynchronous login chain.
        GPGS.Init(true);
        GPGSLogin();

        NetPlayers = new List<NetPlayer>();

        // Wraps the static _skills array, so callers can read entries but cannot replace or resize
        // them.
        Skills = new ReadOnlyCollection<Skill>(_skills);

        // Empty placeholder until CheckForNewDailyGoals triggers GenerateDailyGoals, which
        // replaces this collection.
        DailyGoals = new ReadOnlyCollection<DailyGoal>(new List<DailyGoal>());
        // Runs once, because the Init guard stops any second pass over the shared _goals array.
        CalculateGoalsRewards();

        LoadSettingsCounts();

        // Show animation: the panel fades in from alpha 0 while it shrinks from 3x to normal size.
        // SetUpdate(true) runs these tweens on unscaled time, so dialogs still animate when
        // Time.timeScale is 0.
        MessageBox.ShowPanelTween = group =>
        {
            group.alpha = 0;
            group.DOFade(1, MessageBox.ShowTime).SetEase(Ease.Linear).SetUpdate(true);
            group.transform.localScale = Vector3.one * 3;
            // Only the scale tween is returned to MessageBox. The fade tween, started with the
            // same duration, runs alongside it.
            return group.transform.DOScale(1, MessageBox.ShowTime).SetEase(Ease.OutExpo).SetUpdate(true);
        };

        MessageBox.HidePanelTween = group =>
        {
            // Hide animation: the panel fades out and shrinks to a quarter of its size, also on
            // unscaled time.
            group.DOFade(0, MessageBox.HideTime).SetEase(Ease.Linear).SetUpdate(true);
            return group.transform.DOScale(0.25f, MessageBox.HideTime).SetEase(Ease.InExpo).SetUpdate(true);
        };

        // The default Yes/No captions of MessageBox are read again from localization every time
        // the language changes.
        SimpleLocalization.Models.Sl.LanguageChanged += (l) =>
        {
            MessageBox.OkDefaultText = SimpleLocalization.Models.Sl.GetValue("Yes");
            MessageBox.CancelDefaultText = SimpleLocalization.Models.Sl.GetValue("No");
        };

        DeviceData.Init();
    }
    /// <summary>
    /// Проверка и создание новых ежедневных целей, в начале дня
    /// </summary>
    /// <returns>Выдаются ли новые цели?</returns>
    public static bool CheckForNewDailyGoals()
    {
        // Only the day of the year is compared, in local device time.
        int day = DateTime.Now.DayOfYear;

        // A new day is any day-of-year different from the stored LastLaunchDay.
        bool newGoal = day != BaseGameData<PlayerData>.Cached.LastLaunchDay;
        if (newGoal)
        {
            // Clearing the cached goals forces the check below to regenerate them from the new
            // seed.
            _dailyGoals = null;
            BaseGameData<PlayerData>.Save(data =>
            {
                // Resets the progress of every daily goal slot to zero.
                for (int i = 0; i < data.DailyGoalsValues.Length; i++)
                    data.DailyGoalsValues[i] = 0;

                // The fresh seed is saved, so every launch on the same day regenerates the same
                // goals.
                data.DailyGoalsSeed = VGRandom.Range(0, int.MaxValue);
                data.LastLaunchDay = day;
            });
        }

        // Also covers the first call after a launch on an unchanged day: the goals are rebuilt
        // from the stored seed and come out identical to those shown earlier that day.
        if (_dailyGoals == null)
            GenerateDailyGoals();

        // True only on the call that detected the day change.
        return newGoal;
    }
    /// <summary>
    /// Игра инициализирована?
    /// </summary>
    public static bool IsInited { get; private set; }
    /// <summary>
    /// Есть ли данные из облака?
    /// </summary>
    public static bool IsNeedToCheckCloudSave { get { return _cloudPlayerData != null; } }
    /// <summary>
    /// Выбор Онлайн/Оффлайн
    /// </summary>
    public static bool IsOnline { get; set; }
    /// <summary>
    /// Матч с другим игроком?
    /// </summary>
    public static bool IsRatingMatch { get; set; }
    /// <summary>
    /// Обучение?
    /// </summary>
    public static bool IsTutorial { get; set; }
    /// <summary>
    /// Данные o соперниках
    /// </summary>
    public static List<NetPlayer> NetPlayers { get; private set; }
    /// <summary>
    /// Игровые скилы
    /// </summary>
    public static ReadOnlyCollection<Skill> Skills { get; private set; }
    /// <summary>
    /// Ежедневные цели
    /// </summary>
    public static ReadOnlyCollection<DailyGoal> DailyGoals { get; private set; }
    /// <summary>
    /// Авторизация Google Play Games Services
    /// </summary>
    public static void GPGSLogin()
    {
        // Returns early only when the player is already logged in and a chain is still running. In
        // every other case a new Login chain starts, including a second call while an earlier one
        // is still pending.
        if (GPGS.IsLogined && _isGPGSLogining)
            return;

        // The flag stays set for the whole Login → LoadGameData → ReadGameDataBytes chain. Every
        // exit path of the chain clears it.
        _isGPGSLogining = true;

        GPGS.Login(success =>
        {
            if (!success)
            {
                // A failed login ends the chain here.
                _isGPGSLogining = false;
                return;
            }
            else
                GPGS.LoadGameData(status =>
                {
                    // Saved-game bytes are read only after the cloud save has opened successfully.
                    // Any other status clears the flag in the else branch.
                    if (status == SavedGameRequestStatus.Success)
                    {
                        GPGS.ReadGameDataBytes((requestStatus, bytes) =>
                        {
                            // Cleared before the status check, so a failed read also ends the
                            // chain.
                            _isGPGSLogining = false;

                            if (requestStatus != SavedGameRequestStatus.Success)
                                return;

                            // The downloaded data is held here until CheckCloudSave compares it
                            // with the local save.
                            _cloudPlayerData = GameDataService.Deserialize<PlayerData>(bytes);

                            // When the cloud bytes give no PlayerData, the local cached data and
                            // its play time are uploaded instead.
                            if (_cloudPlayerData == null)
                                GPGS.SaveGameData(GameDataService.Serialize(BaseGameData<PlayerData>.Cached), TimeSpan.FromSeconds(BaseGameData<PlayerData>.Cached.PlayedTime), null);
                        });
                    }
                    else
                        _isGPGSLogining = false;
                });
        });
    }
    /// <summary>
    /// Проверка данных из облака
    /// </summary>
    public static void CheckCloudSave()
    {
        // Returns at once when no cloud data is waiting.
        if (_cloudPlayerData == null)
            return;

        PlayerData cloudData = _cloudPlayerData;
        // The pending data is consumed before any dialog, so it is offered at most once, even if
        // the player dismisses the dialog.
        _cloudPlayerData = null;
        // Saves whose play times differ by less than 15 seconds count as the same save, so no
        // prompt is shown. Example: cloud 1000 and local 990 differ by 10 and return here; cloud
        // 1000 and local 980 differ by 20 and show the dialog.
        if (Mathf.Abs(cloudData.PlayedTime - BaseGameData<PlayerData>.Cached.PlayedTime) < 15)
            return;

        // The dialog text is formatted with both the cloud data and the local data, so the player
        // can compare them.
        MessageBox.Show(new MessageBoxConfig()
            .SetHeader(SimpleLocalization.Models.Sl.GetValue("DCloudData"))
            .SetText(VGUtilites.ToFormat(SimpleLocalization.Models.Sl.GetValue("DCloudDataText"), cloudData, BaseGameData<PlayerData>.Cached))
            .SetOk(SimpleLocalization.Models.Sl.GetValue("Cloud"), () =>
            {
                // Choosing the cloud overwrites the local save with the cloud data, then reloads
                // the Menu scene so it is rebuilt from that data.
                BaseGameData<PlayerData>.Save(cloudData);
                SceneLoader.LoadScene("Menu");
            })
            .SetCancel(SimpleLocalization.Models.Sl.GetValue("Device"), () =>
            {
                // Choosing the device keeps the local data and pushes it to the cloud, replacing
                // the cloud copy.
                GPGS.SaveGameData(GameDataService.Serialize(BaseGameData<PlayerData>.Cached), TimeSpan.FromSeconds(BaseGameData<PlayerData>.Cached.PlayedTime), null);
            }));
    }
    /// <summary>
    /// Получить текст очков за попадание в кольцо
    /// </summary>
    /// <param name="ball">Бброшенный мяч</param>
    /// <param name="points">Итоговый счет</param>
    public static string GetBallScoresText(Ball ball, int points)
    {
        StringBuilder builder = new StringBuilder();

        // Builds text of the form "Type count + Type + ... = points", with one term per hit type
        // of the ball.
        foreach (var scoreType in ball.ScoreTypes.AsEnumerable())
        {
            // The enum name is used as the localization key.
            builder.Append(SimpleLocalization.Models.Sl.GetValue(scoreType.Key.ToString()));
            // The count is appended only when the same type was hit more than once.
            if (scoreType.Value > 1)
                builder.Append(" " + scoreType.Value);

            // Each term ends with " + ". The last three-character separator is removed before the
            // total is appended.
            builder.Append(" + ");
        }

        // A total above the base points from GetBallPoints means a bonus was added, so the number
        // is drawn in SkillBonusColor. Example: one Board hit twice plus a Clean has a base of 14,
        // so 14 stays plain and 28 is coloured.
        string pointsText = points > GetBallPoints(ball.ScoreTypes) ? points.ToString().ToColor(SkillBonusColor) : points.ToString();

        // A ball with no hit types yields an empty string instead of " = points".
        return builder.Length == 0 ? string.Empty : builder.Remove(builder.Length - 3, 3).Append(" = " + pointsText).ToString();
    }
    /// <summary>
    /// Получить очки по типу мяча
    /// </summary>
    /// <param name="ballScoreTypes">Типы попадания мяча</param>
    public static int GetBallPoints(BallScoreTypes ballScoreTypes)
    {
        // The score is the sum of point value times hit count. A hit type missing from
        // _scorePoints would throw on the dictionary lookup.
        int score = 0;
        // Counts how many distinct hit types are worth 10 or more points (Clean, Ground, Hang). It
        // counts types, not hits.
        int multiplier = 0;

        foreach (var scoreType in ballScoreTypes.AsEnumerable())
        {
            score += _scorePoints[scoreType.Key].Value * scoreType.Value;

            if (_scorePoints[scoreType.Key].Value >= 10)
                multiplier++;
        }

        // With no high-value type the sum is kept as it is.
        if (multiplier == 0)
            multiplier = 1;

        // Example: Hang and Clean once each give (30 + 10) × 2 = 80, while Board and Hoop once
        // each give 4 × 1 = 4.
        score *= multiplier;

        return score;
    }
    /// <summary>
    /// Получить текущие цели
    /// </summary>
    public static Goal[] GetCurrentGoals()
    {
        // Works directly on the cached instance, so the slot changes below are visible to later
        // readers before the save is written.
        var data = BaseGameData<PlayerData>.Cached;
        bool hasChanges = false;

        for (int i = 0; i < data.Goals.Length; i++)
        {
            // Only empty slots (-1) are refilled, and only while goals remain after GoalIndex.
            // Once the last goal has been issued, empty slots stay empty.
            if (data.Goals[i] > -1 || data.GoalIndex >= _goals.Length - 1)
                continue;

            // ChangeGoal advances GoalIndex and writes the new goal index into this slot.
            ChangeGoal(i, data);
            hasChanges = true;
        }

        // Writes only when a slot was refilled, copying GoalIndex and Goals from the cached data
        // into the saved data.
        if (hasChanges)
            BaseGameData<PlayerData>.Save(d =>
            {
                d.GoalIndex = data.GoalIndex;
                d.Goals = data.Goals;
            });

        // One entry per slot. Slots holding -1 or an index outside _goals stay null.
        Goal[] goals = new Goal[data.Goals.Length];
        for (int i = 0; i < data.Goals.Length; i++)
            if (data.Goals[i] > -1 && data.Goals[i] < _goals.Length)
                goals[i] = _goals[data.Goals[i]];

        return goals;
    }
    /// <summary>
    /// Изменить одну из целей
    /// </summary>
    /// <param name="index">Индекс цели</param>
    /// <param name="data">Текущие данные</param>
    public static Goal ChangeGoal(int index, PlayerData data)
    {
        // Out-of-range slot indexes are pulled to the nearest valid slot. Example: 5 with three
        // slots becomes 2.
        index = Mathf.Clamp(index, 0, data.Goals.Length - 1);

        // When GoalIndex already points at the last goal, the list is exhausted. The slot is
        // marked empty and no goal is returned.
        if (data.GoalIndex >= _goals.Length - 1)
        {
            data.Goals[index] = -1;
            return null;
        }

        // GoalIndex holds the last goal issued, so it is incremented before use. Example:
        // GoalIndex 4 puts goal 5 into the slot and returns _goals[5]. Goals are therefore handed
        // out strictly in array order.
        data.GoalIndex++;
        data.Goals[index] = data.GoalIndex;

        return _goals[data.GoalIndex];
    }
    /// <summary>
    /// Количество опыта для уровня
    /// </summary>
    /// <param name="level">Уровень</param>
    public static int GetLevelXp(int level)
    {
        // Level 1 and below need nothing. Otherwise the amount is 75 per level, e.g. level 2 needs
        // 150 and level 10 needs 750.
        return level > 1 ? level * 75 : 0;
    }
    /// <summary>
    /// Опыт за бой
    /// </summary>
    /// <param name="playerLevel">Уровень игрока</param>
    /// <param name="enemyLevel">Уровень соперника</param>
    /// <param name="isWin">Игрок выиграл?</param>
    public static int GetMatchXp(int playerLevel, int enemyLevel, bool isWin)
    {
        // Losses below MinLevelToRemoveXp (5) cost nothing.
        if (!isWin && playerLevel < MinLevelToRemoveXp)
            return 0;

        // A win counts fully. A loss costs half below PermanentLevels (10) and fully from then on.
        float coeff = isWin ? 1 : playerLevel < PermanentLevels ? -0.5f : -1;

        // The base is 100, plus 10 for each level the opponent stands above the player on a win.
        // On a loss it is 10 for each level the player stands above the opponent. Examples: a win
        // against an opponent 3 levels higher gives 130; a loss at level 7 to level 5 gives -0.5 ×
        // 120 = -60; a loss at level 12 to level 20 gives -20.
        int xp = (int)(coeff * (100 + (isWin ? enemyLevel - playerLevel : playerLevel - enemyLevel) * 10));

        // Wins never take XP away and losses never grant it. Example: a level 25 win over level 10
        // gives 100 - 150 = -50, which becomes 0.
        if (isWin && xp < 0)
            xp = 0;
        else if (!isWin && xp > 0)
            xp = 0;

        return xp;
    }
    /// <summary>
    /// Рассчитать награду для целей
    /// </summary>
    static void CalculateGoalsRewards()
    {
        // Integer division gives goals 0-9 a reward of 5, goals 10-19 a reward of 10, and so on,
        // adding 5 for every block of ten.
        for (int i = 0; i < _goals.Length; i++)
            _goals[i].Reward = (i / 10 + 1) * 5;
    }
    /// <summary>
    /// Сгенерировать ежедневные цели
    /// </summary>
    static void GenerateDailyGoals()
    {
        // One daily goal per progress slot stored in the save data.
        _dailyGoals = new DailyGoal[BaseGameData<PlayerData>.Cached.DailyGoalsValues.Length];
        // The public collection now wraps the new array, which the seeded loop below fills.
        DailyGoals = new ReadOnlyCollection<DailyGoal>(_dailyGoals);

        // Every random call inside uses the saved seed, so the same seed always produces the same
        // goals.
        VGRandom.WithSeed(BaseGameData<PlayerData>.Cached.DailyGoalsSeed, () =>
        {
            var types = (DailyGoalType[])Enum.GetValues(typeof(DailyGoalType));
            // A type is removed once it is picked, so each slot gets a different goal type.
            var resultTypes = new List<DailyGoalType>(types);

            for (int i = 0; i < _dailyGoals.Length; i++)
            {
                // Slot n uses a coefficient of n + 1. It scales the target, the reward and the
                // number of hit types a Balls goal requires.
                int priceCoeff = i + 1;
                DailyGoalType type = resultTypes.GetRandom();
                resultTypes.Remove(type);
                int value = 0;
                // The array is sized for every goal type but filled only for Balls goals. For
                // other types its entries keep default values.
                BallScoreType[] scoreTypes = new BallScoreType[priceCoeff];
                switch (type)
                {
                    case DailyGoalType.Points:
                        value = 2000;
                        break;
                    case DailyGoalType.Balls:
                        // A Balls goal requires priceCoeff distinct hit types, drawn from all
                        // BallScoreType values.
                        var resultBallScoreTypes = new List<BallScoreType>((BallScoreType[])Enum.GetValues(typeof(BallScoreType)));
                        for (int k = 0; k < priceCoeff; k++)
                        {
                            BallScoreType scoreType = resultBallScoreTypes.GetRandom();
                            scoreTypes[k] = scoreType;
                            resultBallScoreTypes.Remove(scoreType);

                            // Clean excludes Board, Hoop and Ball, and each of those excludes
                            // Clean, so a pick never mixes a clean shot with a touch of the board,
                            // hoop or another ball.
                            if (scoreType == BallScoreType.Clean)
                            {
                                resultBallScoreTypes.Remove(BallScoreType.Board);
                                resultBallScoreTypes.Remove(BallScoreType.Hoop);
                                resultBallScoreTypes.Remove(BallScoreType.Ball);
                            }
                            else if (scoreType == BallScoreType.Board || scoreType == BallScoreType.Hoop || scoreType == BallScoreType.Ball)
                                resultBallScoreTypes.Remove(BallScoreType.Clean);
                        }
                        // The target is 200 divided by the points for one hit of each chosen type.
                        // The chosen types are distinct, so ToDictionary gets no duplicate keys.
                        // Example: Hang alone gives 200 / 30 ≈ 6.67, rounded to 7. Board and Hoop
                        // give 200 / 4 = 50.
                        value = Mathf.RoundToInt(200f / GetBallPoints(new BallScoreTypes(scoreTypes.ToDictionary(s => s, s => 1))));
                        // Targets above 10 go through RoundTo(5). Small targets such as 7 are kept
                        // exact.
                        if (value > 10)
                            value = value.RoundTo(5);
                        break;
                    case DailyGoalType.Matches:
                        value = VGRandom.Range(4, 6);
                        break;
                    case DailyGoalType.Wins:
                        value = VGRandom.Range(2, 3);
                        break;
                }

                // The target and reward scale with the slot: Points asks 2000 × priceCoeff. The
                // reward is priceCoeff × 20, which gives 20, 40 and 60 for the first three slots.
                _dailyGoals[i] = new DailyGoal(i, type, value * priceCoeff, priceCoeff * DailyGoalsRewardCoeff, scoreTypes);
            }
        });
    }
    /// <summary>
    /// Время матча в секундах
    /// </summary>
    public static int MatchTime { get { return _matchTime.Value; } set { _matchTime.Value = value; } }
    /// <summary>
    /// Время в период бонуса
    /// </summary>
    public static int BonusMatchTime { get { return _bonusMatchTime.Value; } }
    /// <summary>
    /// Кол-во поисков соперника, после которого обнулится Elo
    /// </summary>
    public static int NextSearchCount { get { return _nextSearchCount.Value; } }
    /// <summary>
    /// Время до следующего поиска соперника
    /// </summary>
    public static int TimeToNextSearch { get { return _timeToNextSearch.Value; } }
    /// <summary>
    /// Уровень, с которого начисляется отрицательный опыт
    /// </summary>
    public static int MinLevelToRemoveXp { get { return _minLevelToRemoveXp.Value; } }
    /// <summary>
    /// Срок службы уровня в матчах
    /// </summary>
    public static int PermanentLevels { get { return _permanentLevels.Value; } }
    /// <summary>
    /// Максимальный уровень
    /// </summary>
    public static int MaxLevel { get { return _maxLevel.Value; } }
    /// <summary>
    /// Цена Lootbox'а в монетах
    /// </summary>
    public static int LootBoxPrice { get { return _lootBoxPrice.Value; } }
    /// <summary>
    /// Время недоступности после просмотра рекламы в секундах
    /// </summary>
    public static int AdsTime { get { return _adsTime.Value; } }
    /// <summary>
    /// Коэффициент рассчета награды за ежедневные цели
    /// </summary>
    public static int DailyGoalsRewardCoeff { get { return _dailyGoalsRewardCoeff.Value; } }
    /// <summary>
    /// Задержка разброса бонусных мячей
    /// </summary>
    public static float MultiBallDelay { get { return _multiBallDelay; } }
    /// <summary>
    /// Цвет бонуса скила
    /// </summary>
    public static Color SkillBonusColor { get { return _skillBonusColor; } }
    /// <summary>
    /// Цвета фона аватара
    /// </summary>
    public static Color32[] AvatarBackColors { get { return _avatarBackColors; } }
    /// <summary>
    /// Цвета кожи аватара
    /// </summary>
    public static Color32[] AvatarHeadColors { get { return _avatarHeadColors; } }
    /// <summary>
    /// Цвета волос аватара
    /// </summary>
    public static Color32[] AvatarHairColors { get { return _avatarHairColors; } }
    /// <summary>
    /// Количество голов аватара
    /// </summary>
    public static int AvatarHeadsCount { get; private set; }
    /// <summary>
    /// Количество очков аватара
    /// </summary>
    public static int AvatarGlassesCount { get; private set; }
    /// <summary>
    /// Количество волос мужских аватаров
    /// </summary>
    public static int AvatarMaleHairsCount { get; private set; }
    /// <summary>
    /// Количество волос женских аватаров
    /// </summary>
    public static int AvatarFemaleHairsCount { get; private set; }
    /// <summary>
    /// Количество прочих частей мужских аватаров
    /// </summary>
    public static int AvatarMalePropsCount { get; private set; }
    /// <summary>
    /// Количество прочих частей женских аватаров
    /// </summary>
    public static int AvatarFemalePropsCount { get; private set; }
    /// <summary>
    /// Количество одеж мужских аватаров
    /// </summary>
    public static int AvatarMaleWearsCount { get; private set; }
    /// <summary>
    /// Количество одеж женских аватаров
    /// </summary>
    public static int AvatarFemaleWearsCount { get; private set; }
    /// <summary>
    /// Количество мячей
    /// </summary>
    public static int BallsCount { get; private set; }
    /// <summary>
    /// Количество локаций
    /// </summary>
    public static int LocationsCount { get; private set; }
    /// <summary>
    /// Получить цвет уровня
    /// </summary>
    /// <param name="level">Уровень</param>
    public static Color GetLevelColor(int level)
    {
        // Each band of PermanentLevels (10) levels gets one colour, and the index is capped at the
        // last colour. Example: level 37 uses index 3, while 99 gives 9, which is clamped to 5.
        int index = Mathf.Clamp(level / PermanentLevels, 0, _levelColors.Length - 1);
        return _levelColors[index];
    }
    /// <summary>
    /// Подсчет количества спрайтов
    /// </summary>
    static void LoadSettingsCounts()
    {
        // The head count is taken from the male heads folder only.
        AvatarHeadsCount = Resources.LoadAll<Sprite>("Avatars/Male/Heads").Length;
        AvatarGlassesCount = Resources.LoadAll<Sprite>("Avatars/Glasses").Length;
        AvatarMaleHairsCount = Resources.LoadAll<Sprite>("Avatars/Male/Hairs").Length;
        AvatarFemaleHairsCount = Resources.LoadAll<Sprite>("Avatars/Female/Hairs").Length;
        AvatarMalePropsCount = Resources.LoadAll<Sprite>("Avatars/Male/Props").Length;
        AvatarFemalePropsCount = Resources.LoadAll<Sprite>("Avatars/Female/Props").Length;
        AvatarMaleWearsCount = Resources.LoadAll<Sprite>("Avatars/Male/Wears").Length;
        AvatarFemaleWearsCount = Resources.LoadAll<Sprite>("Avatars/Female/Wears").Length;
        // All asset types under Balls are counted, not only sprites.
        BallsCount = Resources.LoadAll("Balls").Length;
        LocationsCount = Resources.LoadAll<Sprite>("Locations").Length;
        // Only the counts are kept, so the assets loaded for counting are released.
        Resources.UnloadUnusedAssets();
    }
}

/*
 * Drives the menu scene. On load it publishes itself through the static Instance, hides the
 * loading panel, initialises App and shows the current location's background. Start then picks the
 * first screen from saved player data and the online state. Static fields outlive scene reloads,
 * so the first Start in a process arms the ad timer and registers debug console actions, while
 * each later Start may show a video ad and a rate prompt. Update polls for a pending cloud-save
 * check, and SetBack cross-fades the background when the location changes.
 */
using SimpleLocalization.Models;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;

public class Menu : MonoBehaviour
{
    /// <summary>
    /// Static, so it survives reloads of the menu scene. It is cleared at the end of the first
    /// Start.
    /// </summary>
    private static bool _firstRun = true;
    private static bool _consoleActionsAdded = false;
    /// <summary>
    /// Time of the last ad in realtimeSinceStartup seconds, used to keep ads at least App.AdsTime
    /// apart.
    /// </summary>
    private static float _adsStartTime;

    public static Menu Instance { get; private set; }

    private void Awake()
    {
        // Set on every Awake, so after a scene reload it points to the new menu object.
        Instance = this;

        // Each time the menu loads, the loading panel starts hidden and the invites panel shown.
        VGUtilites.SetActive(_loadingPanel, false);
        VGUtilites.SetActive(_invitesPanel, true);
        
        App.Init();
        
        // The sprite path uses a two-digit location number, so location 3 loads "Location
        // Backs/03". SetBack compares sprite names against this same format.
        _back.sprite = Resources.Load<Sprite>(
            "Location Backs/" + BaseGameData<PlayerData>.Cached.Location.ToString("00")
        );
    }

    private void Start()
    {
        // Daily goals come first, but only for players whose saved data says they were online.
        // Otherwise the online flag chooses between the online and main screens.
        if (BaseGameData<PlayerData>.Cached.WasOnline && App.CheckForNewDailyGoals())
        {
            ScreenManager.Show<DailyGoalsScreen>();
        }
        else if (App.IsOnline)
        {
            ScreenManager.Show<OnlineScreen>();
        }
        else
        {
            ScreenManager.Show<MainScreen>();
        }

        if (!_firstRun)
        {
            // An ad needs both enough real time since the last one and a ready video placement.
            // The timer is reset only when an ad is actually shown.
            if ((Time.realtimeSinceStartup - _adsStartTime) > App.AdsTime &&
                Advertisement.IsReady("video"))
            {
                _adsStartTime = Time.realtimeSinceStartup;
                Advertisement.Show("video");
            }

            // Once WasShownRateUs is set, the prompt never appears again. Until then it waits for
            // 5 counted matches, or 15 after the player chose Later.
            if (BaseGameData<PlayerData>.Cached.WasShownRateUs || BaseGameData<PlayerData>.Cached.RateUsMatches < (BaseGameData<PlayerData>.Cached.IsShowRateUsLater ? 15 : 5))
            {
                return;
            }
    
            // The match counter is reset before the prompt is shown, so choosing Later starts a
            // fresh count toward 15.
            BaseGameData<PlayerData>.Save(data =>
            {
                data.RateUsMatches = 0;
            });

            MessageBox.Show(new MessageBoxConfig().SetHeader(Sl.GetValue("DLikeOurGame?"))
                .SetText(Sl.GetValue("DRateUs"))
                .SetImage(Resources.Load<Sprite>("Rate"))
                .SetOk(() =>
                {
                    // OK and Cancel both mark the prompt as shown, so it never returns. Only OK
                    // opens the store page.
                    BaseGameData<PlayerData>.Save(data =>
                    {
                        data.WasShownRateUs = true;
                    });
                    
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.RalsaNor.Basketball");
                })
                .SetCancel(() =>
                {
                    BaseGameData<PlayerData>.Save(data =>
                    {
                        data.WasShownRateUs = true;
                    });
                })
                .SetAdditional(Sl.GetValue("Later"), () =>
                {
                    BaseGameData<PlayerData>.Save(data =>
                    {
                        data.IsShowRateUsLater = true;
                    });
                }));
            // Later runs return here or above, so the console setup below is reached only on the
            // first Start.
            return;
        }
        else
        {
            // Backdates the ad timer so the first ad becomes possible 60 seconds after this run,
            // not a full App.AdsTime later. With AdsTime 180 at t=10 the stored start is -110, and
            // at t=71 the elapsed time is 181, which is over 180.
            _adsStartTime = Time.realtimeSinceStartup - App.AdsTime + 60f;
            _firstRun = false;
        }
        
        if (!Console.IsExisting)
        {
            return;
        }
        
        // The static flag keeps the actions from being registered a second time.
        if (_consoleActionsAdded)
        {
            return;
        }
        _consoleActionsAdded = true;
        
        Console.AddAction("Clear Data", () =>
        {
            // After clearing, the menu scene is reloaded so Awake and Start rebuild from the
            // cleared data. The static fields keep their values, so the reload counts as a later
            // run.
            BaseGameData<PlayerData>.Clear();
            Console.ClearLogs();
            Console.SetActionsVisible(false);
            Debug.Log("DATA WAS CLEARED!!!");
            UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
        });
        
        Console.AddAction("Get System Info", () =>
        {
            Debug.Log(VGUtilites.GetSystemInfo());
            Console.SetActionsVisible(false);
        });

        Console.AddAction("Played Time", () =>
        {
            // PlayedTime is in seconds, so 5400 is shown as 1.50 hours.
            Debug.Log("Played Time: " + (BaseGameData<PlayerData>.Cached.PlayedTime / 3600f).ToString("F") + " hours");
            Console.SetActionsVisible(false);
        });
        
        // The two match-time toggles work as a pair that keeps one of them on. Switching one on
        // turns the other off, and switching one off while the other is off turns it back on.
        Console.AddAction("Game", "Match Time: 60", isOn =>
        {
            if (!isOn)
            {
                if (!Console.IsActionOn("Game", "Match Time: 6"))
                {
                    Console.SetActionOn("Game", "Match Time: 60", true);
                }

                return;
            }
            
            App.MatchTime = 60;
            Console.SetActionOn("Game", "Match Time: 6", false);
        });
        
        Console.AddAction("Game", "Match Time: 6", isOn =>
        {
            if (!isOn)
            {
                if (!Console.IsActionOn("Game", "Match Time: 60"))
                {
                    Console.SetActionOn("Game", "Match Time: 6", true);
                }

                return;
            }
            
            App.MatchTime = 6;
            Console.SetActionOn("Game", "Match Time: 60", false);
        });
        // 60 is the default match time selection.
        Console.SetActionOn("Game", "Match Time: 60", true);
        
        Console.AddAction("Game", "Is Online", isOn =>
        {
        });
        
        Console.AddAction("Game", "Is Rating", isOn =>
        {
        });
        
        Console.AddAction("Game", "Open All Stuff", () =>
        {
            BaseGameData<PlayerData>.Save(data =>
            {
                // Ball and location IDs run from 1 up to the count inclusive, skill IDs from 0. The
                // Has check keeps owned items from being added again.
                for (int i = 1; i <= App.BallsCount; i++)
                {
                    if (!data.HasBall(i))
                    {
                        data.AddBall(i);
                    }
                }

                for (int i = 1; i <= App.LocationsCount; i++)
                {
                    if (!data.HasLocation(i))
                    {
                        data.AddLocation(i);
                    }
                }

                for (int i = 0; i < App.Skills.Count; i++)
                {
                    if (!data.HasSkill(i))
                    {
                        data.AddSkill(i);
                    }
                }
            });
            
            Console.SetVisible(false);
        });
        
        Console.AddAction("Game", "Complete Daily Goals", () =>
        {
            BaseGameData<PlayerData>.Save(data =>
            {
                for (int i = 0; i < data.DailyGoalsValues.Length; i++)
                {
                    // Each value is set one below Int32.MaxValue, so a later increment of one
                    // still fits in an int.
                    data.DailyGoalsValues[i] = System.Int32.MaxValue - 1;
                }
            });
            
            Console.SetVisible(false);
        });
        
        Console.AddAction("Money", "-100 money", () =>
        {
            BaseGameData<PlayerData>.Save(data =>
            {
                // No bounds are applied to money here. The log reads the cached data after Save.
                data.Money -= 100;
            });
            
            Debug.Log("Money: " + BaseGameData<PlayerData>.Cached.Money);
        });
        
        Console.AddAction("Money", "-1000 money", () =>
        {
            BaseGameData<PlayerData>.Save(data =>
            {
                data.Money -= 1000;
            });
            
            Debug.Log("Money: " + BaseGameData<PlayerData>.Cached.Money);
        });
        
        Console.AddAction("Money", "+100 money", () =>
        {
            BaseGameData<PlayerData>.Save(data =>
            {
                data.Money += 100;
            });
            
            Debug.Log("Money: " + BaseGameData<PlayerData>.Cached.Money);
        });
        
        Console.AddAction("Money", "+1000 money", () =>
        {
            BaseGameData<PlayerData>.Save(data =>
            {
                data.Money += 1000;
            });
            
            Debug.Log("Money: " + BaseGameData<PlayerData>.Cached.Money);
        });
        
        Console.AddAction("Level", "-1 level", () =>
        {
            BaseGameData<PlayerData>.Save(data =>
            {
                data.Level--;
                // Every level change resets Xp to 0, so the new level starts with no progress.
                data.Xp = 0;
            });
            
            Debug.Log("Level: " + BaseGameData<PlayerData>.Cached.Level);
        });
        
        Console.AddAction("Level", "-10 level", () =>
        {
            BaseGameData<PlayerData>.Save(data =>
            {
                data.Level-=10;
                data.Xp = 0;
            });
            
            Debug.Log("Level: " + BaseGameData<PlayerData>.Cached.Level);
        });
        
        Console.AddAction("Level", "+1 level", () =>
        {
            BaseGameData<PlayerData>.Save(data =>
            {
                data.Level++;
                data.Xp = 0;
            });
            
            Debug.Log("Level: " + BaseGameData<PlayerData>.Cached.Level);
        });
        
        Console.AddAction("Level", "+10 level", () =>
        {
            BaseGameData<PlayerData>.Save(data =>
            {
                data.Level+=10;
                data.Xp = 0;
            });
            
            Debug.Log("Level: " + BaseGameData<PlayerData>.Cached.Level);
        });
    }
    
    private void Update()
    {
        // The check runs on any frame where App reports that it is needed.
        if (App.IsNeedToCheckCloudSave)
        {
            App.CheckCloudSave();
        }
    }

    [SerializeField] private Image _back;
    /// <summary>
    /// Gives read-only access to the inspector-assigned image, reachable from other code through
    /// Instance.
    /// </summary>
    public Image Back
    {
        get
        {
            return _back;
        }
    }
    
    [SerializeField] private LoadingPanel _loadingPanel;
    public LoadingPanel LoadingPanel
    {
        get
        {
            return _loadingPanel;
        }
    }
    
    [SerializeField] private InvitesPanel _invitesPanel;
    public InvitesPanel InvitesPanel
    {
        get
        {
            return _invitesPanel;
        }
    }

    /// <summary>
    /// The running background fade, kept so a new SetBack call can stop it partway.
    /// </summary>
    private Tween _backTween;
    public void SetBack(int id)
    {
        // Skips the fade when this location's back is already shown and no fade to another is
        // pending.
        if (_back.sprite.name == id.ToString("00") && (_backTween == null || !_backTween.IsPlaying()))
        {
            return;
        }

        // Killing an unfinished fade-out also drops its pending sprite swap, so two callbacks
        // never race to set the sprite. The new fade-out then starts from the current alpha.
        if (_backTween != null &&
            _backTween.IsPlaying())
        {
            _backTween.Kill();
        }
        
        _backTween = _back.DOFade(0f, 0.15f)
            .SetEase(Ease.Linear)
            .OnComplete(delegate
            {
                // The sprite is swapped only once the image is fully transparent, then faded back
                // in over 0.35 s. For id 7 this loads "Location Backs/07".
                _back.sprite = Resources.Load<Sprite>(
                    "Location Backs/" + id.ToString("00")
                );

                // Reassigned so a later call can see the fade-in and kill it too.
                _backTween = _back.DOFade(1f, 0.35f)
                    .SetEase(Ease.Linear);
            });
    }
}

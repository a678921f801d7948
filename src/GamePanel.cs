/*
 * Drives the panel shown before a match and again after it, made of goal rows, three stats lines
 * and start, exit and rewarded-video buttons, all animated with DOTween. On load, Start assigns
 * the current goals, records resting alphas, blanks everything and calls Show, which slides the
 * goals in, pays out and replaces completed goals, saves, then brings in the buttons. Start, or a
 * finished rewarded video, runs Hide, which animates everything out, zeroes goal progress, starts
 * the game and deactivates the panel. At match end ShowOnEnd fills the stats and scores the goals,
 * and ShowEnd fades the stats in before calling Show again.
 */
using System.Collections;
using System.Linq;
using DG.Tweening;
using SimpleLocalization.Models;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.Events;

public class GamePanel : MonoBehaviour
{
    /// <summary>
    /// Timings in seconds shared by every panel and goal animation; _showDelay and _hideDelay
    /// stagger successive elements.
    /// </summary>
    [SerializeField] [Space] private float _showDuration = 0.5f;
    [SerializeField] private float _showDelay = 0.35f;
    [SerializeField] private float _hideDuration = 0.25f;
    [SerializeField] private float _hideDelay = 0.1f;

    [SerializeField] [Space] private Text _pointsText;

    [SerializeField] private Text _ballsText;

    [SerializeField] private Text _accuracyText;

    [SerializeField] private GoalItem[] _goalItems;

    [SerializeField] [Space] private Button _starButton;

    [SerializeField] private Button _exitButton;

    [SerializeField] private Button _videoButton;

    /// <summary>
    /// Resting alphas are captured in Start before everything is faded to zero, so later fades
    /// return to the inspector-set look; the points text stands for all stats and the start
    /// button's image and label stand for all buttons.
    /// </summary>
    private float _statsAlpha;
    private float _buttonAlpha;
    private float _buttonTextAlpha;

    private void Awake()
    {
        // The label is built from the bonus seconds, e.g. 30 gives "+30s".
        _videoButton.GetComponentInChildren<Text>().text = VGUtilites.ToFormat("+{0}s", App.BonusMatchTime);
        // Start goes through Hide, which also starts the game while the panel animates out.
        _starButton.onClick.AddListener(() => StartCoroutine(Hide()));

        _exitButton.onClick.AddListener(() => { SceneLoader.LoadScene("Menu"); });

        _videoButton.onClick.AddListener(() =>
        {
            // With no rewarded video loaded, the player only gets a localized message.
            if (!Advertisement.IsReady("rewardedVideo"))
            {
                MessageBox.Show(new MessageBoxConfig().SetText(Sl.GetValue("DNoVideo")).SetOk("OK"));
                return;
            }

            Advertisement.Show("rewardedVideo", new ShowOptions
            {
                resultCallback = result =>
                {
                    // Any result other than Finished snaps the video button to zero scale and
                    // alpha with zero-duration tweens, hiding it until the next Show restores it.
                    if (result != ShowResult.Finished)
                    {
                        _videoButton.transform.DOScale(0f, 0f).SetEase(Ease.InCubic);
                        _videoButton.GetComponent<Image>().DOFade(0f, 0f).SetEase(Ease.Linear);
                        _videoButton.GetComponentInChildren<Text>().DOFade(0f, 0f).SetEase(Ease.Linear);
                    }
                    else
                    {
                        // A finished video flags bonus time on the game and then leaves the panel
                        // the same way the start button does.
                        Game.Instance.IsBonusTime = true;
                        StartCoroutine(Hide());
                    }
                }
            });
        });
    }

    private IEnumerator Start()
    {
        // Stats lines stay inactive before the first match; ShowOnEnd activates them.
        _pointsText.gameObject.SetActive(false);
        _ballsText.gameObject.SetActive(false);
        _accuracyText.gameObject.SetActive(false);

        // Goals are read by row index, so the returned collection needs at least as many entries
        // as there are rows; a null entry gives a placeholder row.
        var goals = App.GetCurrentGoals();
        for (var i = 0; i < _goalItems.Length; i++)
        {
            _goalItems[i].SetGoal(goals[i]);
        }

        _statsAlpha = _pointsText.color.a;
        _buttonAlpha = _starButton.GetComponent<Image>().color.a;
        _buttonTextAlpha = _starButton.GetComponentInChildren<Text>().color.a;

        // Zero-duration fades make the button images and stats transparent at once, so Show can
        // fade them up from nothing.
        _starButton.GetComponent<Image>().DOFade(0f, 0f);
        _exitButton.GetComponent<Image>().DOFade(0f, 0f);
        _videoButton.GetComponent<Image>().DOFade(0f, 0f);

        _pointsText.DOFade(0f, 0f);
        _ballsText.DOFade(0f, 0f);
        _accuracyText.DOFade(0f, 0f);

        yield return new WaitForEndOfFrame();

        Show();
    }

    /// <summary>
    /// Called at match end: reactivates the panel and stats, fills each localized stats line with
    /// this match's value and the stored maximum, scores every goal, then starts the end animation.
    /// </summary>
    public void ShowOnEnd()
    {
        gameObject.SetActive(true);
        _pointsText.gameObject.SetActive(true);
        _ballsText.gameObject.SetActive(true);
        _accuracyText.gameObject.SetActive(true);

        _pointsText.text = string.Format(Sl.GetValue("Points:"), Game.Instance.Score,
            BaseGameData<PlayerData>.Cached.GetStatistics(StatisticsType.MaxScore));
        _ballsText.text = string.Format(Sl.GetValue("Balls:"), Game.Instance.BallsHistory.Scored,
            BaseGameData<PlayerData>.Cached.GetStatistics(StatisticsType.MaxScoredBalls));
        _accuracyText.text = string.Format(Sl.GetValue("Accuracy:"), Game.Instance.BallsHistory.Accuracy);

        CheckGoals();

        StartCoroutine(ShowEnd());
    }

    /// <summary>
    /// Rows animate in one after another; a row already completed pays its reward into the cached
    /// player data and is swapped for App.ChangeGoal's replacement, whose hide begins 2 s after
    /// this call.
    /// </summary>
    private void Show()
    {
        var data = BaseGameData<PlayerData>.Cached;

        var completed = false;
        for (var i = 0; i < _goalItems.Length; i++)
        {
            _goalItems[i].Show(_showDuration, i * _showDelay);
            if (_goalItems[i].IsCompleted)
            {
                data.Money += _goalItems[i].Goal.Reward;
                _goalItems[i].ChangeGoal(App.ChangeGoal(i, data), _showDuration, 2f);

                completed = true;
            }
        }

        // Saving happens only when a reward was paid, copying money, goal index and goals from the
        // cached object into the stored data.
        if (completed)
        {
            BaseGameData<PlayerData>.Save(
                d =>
                {
                    d.Money = data.Money;
                    d.GoalIndex = data.GoalIndex;
                    d.Goals = data.Goals;
                });
        }

        // Buttons wait for the rows: with three rows and a 0.5 s duration the delay is 1 s, or 2.5
        // s when any goal was completed, which is when a replacement goal reappears.
        var delay = (_goalItems.Length - 1) * _showDuration;
        if (completed)
        {
            delay += 1f + _showDuration;
        }

        // Each button grows from zero scale; exit follows start by half a _showDelay, and the
        // video button scales in a full _showDelay after start while fading together with exit.
        _starButton.transform.localScale = Vector3.zero;
        _starButton.transform.DOScale(1f, _showDuration).SetDelay(delay).SetEase(Ease.OutExpo);
        _starButton.GetComponent<Image>().DOFade(_buttonAlpha, _showDuration).SetDelay(delay).SetEase(Ease.Linear);
        _starButton.GetComponentInChildren<Text>().DOFade(_buttonTextAlpha, _showDuration).SetDelay(delay).SetEase(Ease.Linear);

        _exitButton.transform.localScale = Vector3.zero;
        _exitButton.transform.DOScale(1f, _showDuration).SetDelay(delay + _showDelay * 0.5f).SetEase(Ease.OutExpo);
        _exitButton.GetComponent<Image>().DOFade(_buttonAlpha, _showDuration).SetDelay(delay + _showDelay * 0.5f).SetEase(Ease.Linear);
        _exitButton.GetComponentInChildren<Text>().DOFade(_buttonTextAlpha, _showDuration).SetDelay(delay + _showDelay * 0.5f).SetEase(Ease.Linear);

        _videoButton.transform.localScale = Vector3.zero;
        _videoButton.transform.DOScale(1f, _showDuration).SetDelay(delay + _showDelay * 1f).SetEase(Ease.OutExpo);
        _videoButton.GetComponent<Image>().DOFade(_buttonAlpha, _showDuration).SetDelay(delay + _showDelay * 0.5f).SetEase(Ease.Linear);
        _videoButton.GetComponentInChildren<Text>().DOFade(_buttonTextAlpha, _showDuration).SetDelay(delay + _showDelay * 0.5f).SetEase(Ease.Linear);
    }

    /// <summary>
    /// Does nothing while any goal row is still sliding, so a press during the intro or a goal swap
    /// is ignored.
    /// </summary>
    private IEnumerator Hide()
    {
        if (_goalItems.Any(g => g.IsTweening))
        {
            yield break;
        }

        // Stats drift one unit along z and fade, staggered by _hideDelay (0, 0.1 and 0.2 s by
        // default).
        _pointsText.transform.DOMoveZ(1f, _showDuration).SetRelative().SetEase(Ease.OutExpo).SetDelay(_hideDelay * 0f);
        _pointsText.DOFade(0f, _showDuration).SetEase(Ease.Linear).SetDelay(_hideDelay * 0f);

        _ballsText.transform.DOMoveZ(1f, _showDuration).SetRelative().SetEase(Ease.OutExpo).SetDelay(_hideDelay * 1f);
        _ballsText.DOFade(0f, _showDuration).SetEase(Ease.Linear).SetDelay(_hideDelay * 1f);

        _accuracyText.transform.DOMoveZ(1f, _showDuration).SetRelative().SetEase(Ease.OutExpo).SetDelay(_hideDelay * 2f);
        _accuracyText.DOFade(0f, _showDuration).SetEase(Ease.Linear).SetDelay(_hideDelay * 2f);

        // Each row's delay comes from its index, so row 0 still leaves first whatever the loop
        // order.
        for (var i = _goalItems.Length - 1; i >= 0; i--)
        {
            _goalItems[i].Hide(_hideDuration, i * _hideDelay);
        }

        _starButton.transform.DOScale(0f, _hideDuration).SetEase(Ease.InCubic);
        _starButton.GetComponent<Image>().DOFade(0f, _hideDuration).SetEase(Ease.Linear);
        _starButton.GetComponentInChildren<Text>().DOFade(0f, _hideDuration).SetEase(Ease.Linear);

        _exitButton.transform.DOScale(0f, _hideDuration).SetEase(Ease.InCubic);
        _exitButton.GetComponent<Image>().DOFade(0f, _hideDuration).SetEase(Ease.Linear);
        _exitButton.GetComponentInChildren<Text>().DOFade(0f, _hideDuration).SetEase(Ease.Linear);

        _videoButton.transform.DOScale(0f, _hideDuration).SetEase(Ease.InCubic);
        _videoButton.GetComponent<Image>().DOFade(0f, _hideDuration).SetEase(Ease.Linear);
        _videoButton.GetComponentInChildren<Text>().DOFade(0f, _hideDuration).SetEase(Ease.Linear);

        // After the frame ends, progress is zeroed so CheckGoals measures the next match from
        // nothing, and only then is the game started.
        yield return new WaitForEndOfFrame();

        foreach (var item in _goalItems)
        {
            item.Value = 0;
        }

        Game.Instance.StartGame();

        // With three rows and default timings this waits 0.75 s, past the last stats fade ending
        // at 0.7 s, before the panel is switched off.
        yield return new WaitForSeconds(_goalItems.Length * _hideDuration);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Waits 1 s, brings each stat in from one unit further along z while fading to the recorded
    /// alpha, staggered by _hideDelay, then after another second calls Show, which pays out goals
    /// completed in the match.
    /// </summary>
    private IEnumerator ShowEnd()
    {
        yield return new WaitForSeconds(1f);

        _pointsText.transform.DOMoveZ(1f, _showDuration)
            .From(true)
            .SetEase(Ease.OutExpo)
            .SetDelay(_hideDelay);
        _pointsText.DOFade(_statsAlpha, _showDuration).SetEase(Ease.Linear).SetDelay(_hideDelay);

        _ballsText.transform.DOMoveZ(1f, _showDuration)
            .From(true)
            .SetEase(Ease.OutExpo)
            .SetDelay(_hideDelay * 2f);
        _ballsText.DOFade(_statsAlpha, _showDuration).SetEase(Ease.Linear).SetDelay(_hideDelay * 2f);

        _accuracyText.transform.DOMoveZ(1f, _showDuration)
            .From(true)
            .SetEase(Ease.OutExpo)
            .SetDelay(_hideDelay * 3f);
        _accuracyText.DOFade(_statsAlpha, _showDuration).SetEase(Ease.Linear).SetDelay(_hideDelay * 3f);

        yield return new WaitForSeconds(1f);

        Show();
    }

    /// <summary>
    /// Writes this match's progress into each row's Value; rows without a goal are skipped.
    /// </summary>
    private void CheckGoals()
    {
        foreach (var goalItem in _goalItems.Where(g => g.Goal != null))
        {
            var game = Game.Instance;
            switch (goalItem.Goal.Type)
            {
                case GoalType.Points:
                    goalItem.Value = game.Score;
                    break;
                case GoalType.Balls:
                    goalItem.Value = game.BallsHistory.GetCount(goalItem.Goal.BallTypes);
                    break;
                case GoalType.BallsInARow:
                    goalItem.Value = game.BallsHistory.GetMaxCountInARow(goalItem.Goal.BallTypes);
                    break;
                // An accuracy goal counts only once at least Goal.Additional balls were scored;
                // below that the value stays at the 0 set by Hide, so the goal cannot complete.
                case GoalType.Accuracy:
                    if (game.BallsHistory.Scored >= goalItem.Goal.Additional)
                    {
                        goalItem.Value = game.BallsHistory.Accuracy;
                    }

                    break;
            }
        }
    }
}

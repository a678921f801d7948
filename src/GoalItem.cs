/*
 * Shows one goal row with its text and reward, tinted when the stored progress meets the target,
 * and slides it in from the right or out to the left while fading its CanvasGroup. The owning
 * panel sets Value and reads IsCompleted and IsTweening, and ChangeGoal chains Hide, SetGoal and
 * Show to swap in a new goal.
 */
using System.Collections;
using DG.Tweening;
using SimpleLocalization.Models;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class GoalItem : MonoBehaviour
{
    [SerializeField] private Text _text;

    [SerializeField] private Color _completedColor = Color.green;

    [SerializeField] private GameObject _reward;

    [SerializeField] private Text _rewardText;

    private CanvasGroup _canvasGroup;

    private Color _color;

    private Tweener _tween;

    private void Awake()
    {
        _canvasGroup = GetComponent<CanvasGroup>();

        _color = _text.color;

        // The row starts fully transparent and stays hidden until Show; _color keeps the normal
        // text color for the uncompleted and empty cases.
        _canvasGroup.alpha = 0f;
    }

    public Goal Goal { get; private set; }

    public int Value { get; set; }

    public bool IsCompleted
    {
        get { return Goal != null && Value >= Goal.Value; }
    }

    /// <summary>
    /// Tracks only the move tween from the latest Show or Hide.
    /// </summary>
    public bool IsTweening
    {
        get { return _tween != null && _tween.IsPlaying(); }
    }

    public void SetGoal(Goal goal)
    {
        Goal = goal;

        Value = 0;
    }

    public void ChangeGoal(Goal goal, float duration, float delay)
    {
        StartCoroutine(DoChangeGoal(goal, duration, delay));
    }

    public void Show(float duration, float delay)
    {
        if (Goal != null)
        {
            _text.text = Goal.GetText();
            _text.color = IsCompleted ? _completedColor : _color;

            _rewardText.text = Goal.Reward.ToString();
            _reward.SetActive(true);
        }
        else
        {
            // Without a goal the row shows a localized placeholder at half the normal alpha and
            // hides the reward.
            _text.text = Sl.GetValue("NoGoal");
            _text.color = new Color(_color.r, _color.g, _color.b, _color.a * 0.5f);

            _reward.SetActive(false);
        }

        // From(true) starts the row 7 units right of its current x and slides it back into place.
        _tween = transform.DOMoveX(7f, duration).From(true).SetDelay(delay).SetEase(Ease.OutExpo);
        _canvasGroup.DOFade(1f, duration).SetDelay(delay).SetEase(Ease.Linear);
    }

    public void Hide(float duration, float delay)
    {
        // After sliding 7 units left, the row jumps back 7 units right, restoring its resting
        // position while invisible for the next Show.
        _tween = transform.DOMoveX(-7f, duration).SetRelative().SetDelay(delay).SetEase(Ease.InCubic)
            .OnComplete(() => { transform.position += Vector3.right * 7f; });
        _canvasGroup.DOFade(0f, duration).SetDelay(delay).SetEase(Ease.Linear);
    }

    /// <summary>
    /// Waits for the hide to end before swapping: with duration 0.5 and delay 2 the new goal
    /// appears 2.5 s after the call, its Value reset to 0.
    /// </summary>
    private IEnumerator DoChangeGoal(Goal goal, float duration, float delay)
    {
        Hide(duration, delay);

        yield return new WaitForSeconds(duration + delay);

        SetGoal(goal);

        Show(duration, 0f);
    }
}

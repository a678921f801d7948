using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One daily goal: its text, progress and reward, and the button that claims the reward.
/// </summary>
public class DailyGoalIcon : MonoBehaviour
{
    [SerializeField] private Text _text;
    [SerializeField] private Text _progress;
    [SerializeField] private Text _reward;
    [SerializeField] private Button _claimButton;

    private DailyGoal _goal;

    /// <summary>
    /// Raised with the reward once it is added to the saved money.
    /// </summary>
    public event Action<int> Claimed;

    private void Awake()
    {
        _claimButton.onClick.AddListener(Claim);
    }

    public void SetGoal(DailyGoal goal)
    {
        _goal = goal;
        _text.text = goal.GetText();
        _progress.text = Mathf.Min(PlayerData.Cached.DailyGoalsValues[goal.Index], goal.Value) + "/" + goal.Value;
        _reward.text = "+" + goal.Reward;
        _claimButton.SetActive(goal.IsCompleted && !goal.IsClaimed);
    }

    private void Claim()
    {
        if (_goal == null || !_goal.IsCompleted || _goal.IsClaimed)
        {
            return;
        }

        DailyGoal goal = _goal;
        PlayerData.Save(data =>
        {
            data.Money += goal.Reward;
            // int.MaxValue marks the goal claimed.
            data.DailyGoalsValues[goal.Index] = int.MaxValue;
        });

        if (Claimed != null)
        {
            Claimed(goal.Reward);
        }

        SetGoal(goal);
    }
}

/*
 * Daily goals view. Show binds each goal in App.DailyGoals to the icon at the same index and
 * resets the money counter to the cached balance. Claiming a goal adds its reward to that counter.
 */
using UnityEngine;

public class DailyGoalsScreen : MyScreen
{
    [SerializeField] private DailyGoalIcon[] _goalsIcons;
    [SerializeField] private DynamicText _money = null;

    protected override void Awake()
    {
        base.Awake();
        foreach (var icon in _goalsIcons)
        {
            icon.Claimed += money =>
            {
                _money.Value += money;
            };
        }
    }

    public override float Show(object data)
    {
        var animTime = base.Show(data);

        var goals = App.DailyGoals;
        for (int i = 0; i < goals.Count; i++)
        {
            _goalsIcons[i].SetGoal(App.DailyGoals[i]);
        }

        _money.Clear(BaseGameData<PlayerData>.Cached.Money);

        return animTime;
    }
}

/*
 * Fills three texts from PlayerData.Cached before the base Show: one line for each statistic, the
 * level, and the XP against the next level's XP.
 */
using System;
using System.Linq;
using SimpleLocalization.Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The saved statistics, the level and the XP towards the next level.
/// </summary>
public class StatisticsScreen : MyScreen
{
    [SerializeField] private Text _statisticsText;
    [SerializeField] private Text _levelText;
    [SerializeField] private Text _xpText;

    public override float Show(object data)
    {
        PlayerData playerData = PlayerData.Cached;
        // Each StatisticsType value's name is its localization key; the lines are joined by
        // newlines.
        _statisticsText.text = Enum.GetValues(typeof(StatisticsType)).Cast<StatisticsType>()
            .Select(t => Sl.GetValue(t.ToString()) + ": " + playerData.GetStatistics(t))
            .JoinToString("\n");
        _levelText.text = Sl.GetValue("StatisticsLevel").ToFormat(playerData.Level);
        // The target is the next level's XP: at level 4 it is App.GetLevelXp(5).
        _xpText.text = Sl.GetValue("StatisticsXp").ToFormat(playerData.Xp, App.GetLevelXp(playerData.Level + 1));
        return base.Show(data);
    }
}

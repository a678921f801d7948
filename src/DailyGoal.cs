/*
 * A daily goal whose progress lives in PlayerData's cached DailyGoalsValues at Index, compared
 * with Value to tell completion and claim state; GetText fills the localized template for its type
 * with the count and its plural word.
 */
using SimpleLocalization.Models;
using System.Linq;

public class DailyGoal
{
	public DailyGoal(int index, DailyGoalType type, int value, int reward, BallScoreType[] ballTypes = null)
	{
		Index = index;
		Type = type;
		Value = value;
		Reward = reward;
		BallTypes = ballTypes;
	}
	public int Index { get; private set; }
	public DailyGoalType Type { get; private set; }
	public int Value { get; private set; }
	public int Reward { get; private set; }
	public BallScoreType[] BallTypes { get; private set; }
	/// <summary>
	/// Claimed goals store int.MaxValue, which is at least any Value, so they also report
	/// completed.
	/// </summary>
	public bool IsCompleted { get { return BaseGameData<PlayerData>.Cached.DailyGoalsValues[Index] >= Value; } }
	public bool IsClaimed { get { return BaseGameData<PlayerData>.Cached.DailyGoalsValues[Index] == int.MaxValue; } }
	public string GetText()
	{
		string text = string.Empty;
		switch (Type)
		{
			case DailyGoalType.Points:
				text = string.Format(Sl.GetValue("DailyGoalPoints"), Value, Sl.GetValue("NPoints", Value));
				break;
			case DailyGoalType.Balls:
				string ballsText = string.Empty;
				// Score type names are joined by " + "; the text stays empty when BallTypes is
				// null.
				if (BallTypes != null) ballsText = BallTypes.Select(b => { return Sl.GetValue(b.ToString()); }).JoinToString(" + ");
				text = string.Format(Sl.GetValue("DailyGoalBalls"), Value, Sl.GetValue("NBalls", Value), ballsText);
				break;
			case DailyGoalType.Matches:
				text = string.Format(Sl.GetValue("DailyGoalMatches"), Value, Sl.GetValue("NMatches", Value));
				break;
			case DailyGoalType.Wins:
				text = string.Format(Sl.GetValue("DailyGoalWins"), Value, Sl.GetValue("NMatches", Value));
				break;
		}
		return text;
	}
}

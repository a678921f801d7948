/// <summary>
/// Daily goal kinds that DailyGoal.GetText switches on to pick its template.
/// </summary>
public enum DailyGoalType
{
	Points,
	Balls,
	Matches,
	Wins
}

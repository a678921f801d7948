/// <summary>
/// Goal kinds; Goal.GetText formats Balls and BallsInARow through one branch.
/// </summary>
public enum GoalType
{
	Points,
	Balls,
	BallsInARow,
	Accuracy
}

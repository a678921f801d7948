/// <summary>
/// Two pass kinds: PreScore (0) and Score (1).
/// </summary>
public enum BallPassType
{
	PreScore,
	Score
}

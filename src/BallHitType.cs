/// <summary>
/// Hit kinds; Board, Hoop, Ball and Ground share BallScoreType's numeric values.
/// </summary>
public enum BallHitType
{
	Board,
	Hoop,
	Ball = 4,
	Ground = 5
}

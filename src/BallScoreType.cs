/// <summary>
/// Score kinds Board to Hang are 0–3, then Ball and Ground at 4 and 5.
/// </summary>
public enum BallScoreType
{
	Board,
	Hoop,
	Clean,
	Hang,
	Ball = 4,
	Ground = 5
}

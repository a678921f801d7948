/// <summary>
/// Names the bounce kinds, Common through TrashCan, with values zero to eight.
/// </summary>
public enum BallBounceType
{
	Common,
	Ground,
	Wood,
	Metal,
	Board,
	Hoop,
	Net,
	MetalNet,
	TrashCan
}

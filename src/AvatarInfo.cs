/*
 * Serializable set of avatar choices stored as integers (back color, head, hair, glasses, prop,
 * wear, ball, location), plus gender, level and a random value.
 */
using System;

[Serializable]
public class AvatarInfo
{
	public int BackColor { get; set; }
	public bool IsMale { get; set; }
	public int Head { get; set; }
	public int Hair { get; set; }
	public int Glasses { get; set; }
	public int Prop { get; set; }
	public int Wear { get; set; }
	public int Level { get; set; }
	public int Ball { get; set; }
	public int Location { get; set; }
	public int Random { get; set; }
}

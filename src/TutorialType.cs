/*
 * Tutorial kinds; First sits at -1, before Board 0 through Ground 5.
 */
using UnityEngine;

public enum TutorialType
{
	First = -1,
	Board = 0,
	Hoop,
	Clean,
	Hang,
	Ball,
	Ground
}

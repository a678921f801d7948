/*
 * Builds a tutorial step's localized text and its aim point from the TutorialType.
 */
using SimpleLocalization.Models;
using UnityEngine;

public class Tutorial
{
	public Tutorial(TutorialType type)
	{
		Type = type;
		if (Type == TutorialType.First)
		{
			Text = Sl.GetValue("TutorialFirst");
		}
		else
		{
			// Other types read as the Tutorial prefix followed by the upper-cased localized type
			// name.
			Text = Sl.GetValue("Tutorial") + Sl.GetValue(type.ToString()).ToUpper();
		}
		// Types without a case keep the default Aim of (0, 0).
		switch (Type)
		{
			case TutorialType.First: Aim = new Vector2(-3.1f, 3.5f); break;
			case TutorialType.Board: Aim = new Vector2(-3.1f, 3.5f); break;
			case TutorialType.Hoop: Aim = new Vector2(-2.83f, 3.5f); break;
			case TutorialType.Clean: Aim = new Vector2(-2.65f, 3.6f); break;
			case TutorialType.Hang: Aim = new Vector2(-1.9f, 5f); break;
			case TutorialType.Ball: Aim = new Vector2(-2.53f, 4f); break;
			case TutorialType.Ground: Aim = new Vector2(-2.52f, -0.12f); break;
		}
	}
	public TutorialType Type { get; private set; }
	public string Text { get; private set; }
	public Vector2 Aim { get; private set; }
}

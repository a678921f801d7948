/*
 * A level goal whose numbers are held in SInt wrappers; GetText turns type, target value, required
 * score types and the extra Additional count into a localized sentence. Reward is the only
 * property settable after construction.
 */
using VELVADOR.Serialization;
using System;
using SimpleLocalization.Models;

public class Goal
{
	public Goal(GoalType type, int value, BallScoreType[] ballTypes = null, int additional = 0)
	{
		Type = type;
		Value = value;
		BallTypes = ballTypes;
		Additional = additional;
	}
	/// <summary>
	/// Overload that wraps a single score type into a one-element array.
	/// </summary>
	public Goal(GoalType type, int value, BallScoreType ballType, int additional = 0) : this(type, value, new BallScoreType[]{ ballType }, additional)
	{
	}
	public Goal(GoalType type, int value, int additional) : this(type, value, (BallScoreType[])null, additional)
	{
	}

	private SInt _value = new SInt(0);
	public GoalType Type { get; private set; }
	public int Value { get { return _value.Value; } private set { _value.Value = value; } }
	public BallScoreType[] BallTypes { get; private set; }
	private SInt _additional = new SInt(0);
	public int Additional { get { return _additional.Value; } private set { _additional.Value = value; } }

	private SInt _reward = new SInt(0);
	public int Reward { get { return _reward.Value; } set { _reward.Value = value; } }

	public string GetText()
	{
		string text = string.Empty;
		switch (Type)
		{
			case GoalType.Points:
				text = string.Format(Sl.GetValue("GoalPoints"), Value, Sl.GetValue("NPoints", Value));
				break;
			case GoalType.Balls:
			case GoalType.BallsInARow:
				string additionText = string.Empty;
				// Each localized name is followed by " + " and the last three characters are cut
				// off, so Board and Hoop become "Board + Hoop" in the current language.
				if (BallTypes != null)
				{
					for (int i = 0; i < BallTypes.Length; i++)
					{
						additionText += Sl.GetValue(BallTypes[i].ToString()) + " + ";
					}
					additionText = additionText.Substring(0, additionText.Length - 3);
				}
				string typeKey = Type == GoalType.Balls ? "GoalBalls" : "GoalBallsInARow";
				text = string.Format(Sl.GetValue(typeKey), Value, Sl.GetValue("NBalls", Value), additionText);
				break;
			case GoalType.Accuracy:
				// Value fills the first placeholder, and Additional fills the second and picks the
				// plural form of the ball word.
				text = string.Format(Sl.GetValue("GoalAccuracy"), Value, Additional, Sl.GetValue("NBalls", Additional));
				break;
		}
		return text;
	}
}

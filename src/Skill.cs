/*
 * A priced skill definition with minimum level, effect type and value, and a count of seconds or
 * throws; numbers are held in SInt wrappers. Each instance takes the next id from a static
 * counter, and GetText builds its localized description.
 */
using SimpleLocalization.Models;
using VELVADOR.Serialization;

public class Skill
{
	public Skill(int price, int minLevel, SkillType type, int value, SkillCountType countType, int count, BallScoreType ballScoreType = BallScoreType.Board)
	{
		// Ids start at 0 and follow construction order.
		Id = _lastId;
		_lastId++;
		Price = price;
		MinLevel = minLevel;
		Type = type;
		Value = value;
		CountType = countType;
		Count = count;
		BallScoreType = ballScoreType;
	}
	private static int _lastId;

	private SInt _id = new SInt(0);
	public int Id { get { return _id.Value; } private set { _id.Value = value; } }
	private SInt _price = new SInt(0);
	public int Price { get { return _price.Value; } private set { _price.Value = value; } }
	private SInt _minLevel = new SInt(0);
	public int MinLevel { get { return _minLevel.Value; } private set { _minLevel.Value = value; } }
	public SkillType Type { get; private set; }
	private SInt _value = new SInt(0);
	public int Value { get { return _value.Value; } private set { _value.Value = value; } }
	public SkillCountType CountType { get; private set; }
	private SInt _count = new SInt(0);
	public int Count { get { return _count.Value; } private set { _count.Value = value; } }
	public BallScoreType BallScoreType { get; private set; }

	/// <summary>
	/// SkillType values below 100 count as bonus balls.
	/// </summary>
	public bool IsBonusBall { get { return (int)Type < 100; } }

	public string GetText()
	{
		string text = string.Empty;
		// Plural unit chosen by CountType: seconds for Duration, throws otherwise.
		string parameterText = Sl.GetValue(CountType == SkillCountType.Duration ? "NSeconds" : "NThrows", Count);
		// These types format Count, its unit and Value; BallScoreTypeCoeff also inserts the
		// localized score type before Value, and any other type yields an empty string.
		switch (Type)
		{
			case SkillType.SniperBall:
			case SkillType.MultiBall:
			case SkillType.ScoreMultiplier:
				text = Sl.GetValue(Type.ToString()).ToFormat(Count, parameterText, Value);
				break;
			case SkillType.BallScoreTypeCoeff:
				text = Sl.GetValue(Type.ToString()).ToFormat(Count, parameterText, Sl.GetValue(BallScoreType.ToString()), Value);
				break;
		}
		return text;
	}
}

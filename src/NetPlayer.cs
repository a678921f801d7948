/*
 * A match participant with a name and an AvatarInfo, plus mutable name color, score and bot flag.
 * CreateBot builds an opponent whose avatar parts are drawn in ranges derived from App's content
 * counts and whose name is assembled from the two word pools with number suffixes.
 */
using UnityEngine;

public class NetPlayer
{	
	public NetPlayer(string name, AvatarInfo avatar)
	{
		Name = name;
		Avatar = avatar;
	}

	/// <summary>
	/// Word pools for bot names; each picked word is kept capitalized or lower-cased on a 50%
	/// chance.
	/// </summary>
	private static readonly string[] _prefixes = new string[]{ "Ex", "Dizzy", "Night", "Electro", "Lucky", "Winter", "Snow", "Shadow", "Mud", "Buddy", "Crazy", "Loud", "Twinkle", "Bully", "Combat", "Big",
		"Awesome", "Scary", "Terrible", "Cool", "Strong", "Nice", "Little", "Battle", "Red", "Green", "Blue", "White", "Black", "Royal", "Power", "Crushing", "Cold", "Wow", "Yo", "Moon", "Sun", "Dark", "Happy", "Lol", "Glowing" };
	private static readonly string[] _names = new string[]{ "Viper", "Ninja", "Dog", "Warrior", "Blade", "Crusher", "Bull", "Nemesis", "Roar", "Creep", "Mustang", "Pixel", "Robot", "Dragon", "Spider", "Snake", "Wizard",
		"Rider", "Soldier", "Cat", "Kitty", "Chick", "Girl", "Nightmare", "Sound", "Box", "Angel", "Demon", "Creature", "Stuff", "Ice", "Man", "Light", "Soul", "Dream", "Shine", "Fire" };

	public static NetPlayer CreateBot(int level)
	{
		// Gender is drawn first because the hair, prop and wear ranges below depend on it.
		bool isMale = VGRandom.Chance(50);
		// Level is the only part not drawn at random, clamped to 1..App.MaxLevel; Random is drawn
		// from 0 to 1000 as in PlayerData.CheckSave.
		AvatarInfo avatar = new AvatarInfo
		{
			IsMale = isMale,
			BackColor = VGRandom.Range(1, App.AvatarBackColors.Length),
			Head = VGRandom.Range(1, App.AvatarHeadsCount * App.AvatarHeadColors.Length),
			Hair = VGRandom.Range(1, ((isMale ? App.AvatarMaleHairsCount : App.AvatarFemaleHairsCount) - 1) * App.AvatarHairColors.Length + 1),
			Glasses = VGRandom.Range(1, App.AvatarGlassesCount),
			Prop = VGRandom.Range(1, isMale ? (App.AvatarMalePropsCount - 1) * App.AvatarHairColors.Length + 1 : App.AvatarFemalePropsCount),
			Wear = VGRandom.Range(1, isMale ? App.AvatarMaleWearsCount : App.AvatarFemaleWearsCount),
			Level = Mathf.Clamp(level, 1, App.MaxLevel),
			Ball = VGRandom.Range(1, App.BallsCount),
			Location = VGRandom.Range(1, App.LocationsCount),
			Random = VGRandom.Range(0, 1000)
		};

		string name = string.Empty;
		// A result outside 1–6 matches no case and leaves the name empty; for example pattern 4
		// with Lucky, a lower-cased Dragon and 42 gives Luckydragon42.
		int namePattern = VGRandom.Range(1, 6);
		switch (namePattern)
		{
			case 1:
				name += VGRandom.Chance(50) ? VGRandom.GetRandom<string>(_names) : VGRandom.GetRandom<string>(_names).ToLower();
				name += VGRandom.Range(100, 9999);
				break;
			case 2:
				name += VGRandom.Chance(50) ? VGRandom.GetRandom<string>(_names) : VGRandom.GetRandom<string>(_names).ToLower();
				name += VGRandom.Chance(50) ? VGRandom.GetRandom<string>(_names) : VGRandom.GetRandom<string>(_names).ToLower();
				name += VGRandom.Range(10, 99);
				break;
			case 3:
				name += VGRandom.Chance(50) ? VGRandom.GetRandom<string>(_prefixes) : VGRandom.GetRandom<string>(_prefixes).ToLower();
				name += VGRandom.Chance(50) ? VGRandom.GetRandom<string>(_prefixes) : VGRandom.GetRandom<string>(_prefixes).ToLower();
				name += VGRandom.Range(10, 99);
				break;
			case 4:
				name += VGRandom.Chance(50) ? VGRandom.GetRandom<string>(_prefixes) : VGRandom.GetRandom<string>(_prefixes).ToLower();
				name += VGRandom.Chance(50) ? VGRandom.GetRandom<string>(_names) : VGRandom.GetRandom<string>(_names).ToLower();
				name += VGRandom.Range(10, 99);
				break;
			case 5:
				name += VGRandom.Chance(50) ? VGRandom.GetRandom<string>(_names) : VGRandom.GetRandom<string>(_names).ToLower();
				name += VGRandom.Chance(50) ? VGRandom.GetRandom<string>(_prefixes) : VGRandom.GetRandom<string>(_prefixes).ToLower();
				name += VGRandom.Range(10, 99);
				break;
			case 6:
				name += VGRandom.Chance(50) ? VGRandom.GetRandom<string>(_prefixes) : VGRandom.GetRandom<string>(_prefixes).ToLower();
				name += VGRandom.Chance(50) ? VGRandom.GetRandom<string>(_prefixes) : VGRandom.GetRandom<string>(_prefixes).ToLower();
				name += VGRandom.Chance(50) ? VGRandom.GetRandom<string>(_names) : VGRandom.GetRandom<string>(_names).ToLower();
				// Pattern 6 is the only one where the number is optional: when Chance(90) succeeds
				// the name gets no digits.
				name += VGRandom.Chance(90) ? string.Empty : VGRandom.Range(10, 99).ToString();
				break;
		}
		// The constructor leaves IsBot false, so it is set here for generated players.
		return new NetPlayer(name, avatar) { IsBot = true };
	}
	
	public string Name { get; private set; }
	public AvatarInfo Avatar { get; private set; }
	public Color NameColor { get; set; }
	public int Score { get; set; }
	public bool IsBot { get; set; }
}

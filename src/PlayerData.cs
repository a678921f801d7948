/*
 * Persistent player profile built on BaseGameData<PlayerData> and read elsewhere through its
 * Cached instance. CheckProperties fills missing fields with starting values after loading and
 * reports whether it changed anything; CheckSave clamps money, level and xp and mirrors level,
 * ball and location into Avatar. AddXp moves xp and level up or down, queuing skills unlocked on
 * the way; owned balls, locations and skills sit in private lists, and the _new lists remember
 * unlocks until the caller removes or clears them.
 */
using DG.Tweening;
using SimpleLocalization.Models;
using System;
using UnityEngine;
using VELVADOR.Serialization;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class PlayerData : BaseGameData<PlayerData>
{
	public int Money { get; set; }
	public int[] Goals { get; set; }
	public int GoalIndex { get; set; }
	public int[] DailyGoalsValues { get; set; }
	public int DailyGoalsSeed { get; set; }
	public int LastLaunchDay { get; set; }
	public List<TutorialType> CompletedTutorials { get; set; }
	public AvatarInfo Avatar { get; private set; }
	public int Xp { get; set; }
	public int Level { get; set; }
	public int Ball { get; set; }
	public int Skill { get; set; }
	public int Location { get; set; }
	public bool WasOnline { get; set; }
	public bool WasShownRateUs { get; set; }
	public bool IsShowRateUsLater { get; set; }
	public int RateUsMatches { get; set; }
	public int CarmaXp { get; set; }
	public int Camera { get; set; }
	
	/// <summary>
	/// Unlocks not yet acknowledged; AddBall and AddLocation fill the first two, AddXp fills
	/// _newSkills.
	/// </summary>
	private readonly List<int> _newBalls = new List<int>(), _newLocations = new List<int>(), _newSkills = new List<int>();
	/// <summary>
	/// One counter per StatisticsType; CheckProperties adds a zero entry for each missing enum
	/// value, which GetStatistics and SetStatistics rely on.
	/// </summary>
	private readonly Dictionary<StatisticsType, int> _statistics = new Dictionary<StatisticsType, int>();

	public override bool CheckProperties()
	{
		bool isChecked = false;
		if (Goals == null)
		{
			Goals = new int[] { 0, 1, 2 };
			GoalIndex = 2;
			isChecked = true;
		}
		if (DailyGoalsValues == null)
		{
			DailyGoalsValues = new int[] { 0, 0, 0 };
			isChecked = true;
		}
		if (CompletedTutorials == null)
		{
			CompletedTutorials = new List<TutorialType>();
			isChecked = true;
		}
		if (Avatar == null)
		{
			Avatar = new AvatarInfo
			{
				IsMale = true,
				BackColor = 1,
				Head = 1,
				Hair = 2,
				Glasses = 1,
				Prop = 1,
				Wear = 1,
				Level = Level
			};
			isChecked = true;
		}
		// Level 0 marks a fresh profile: it gets 100 money, level, ball and location 1, and skill
		// 0.
		if (Level == 0)
		{
			Money = 100;
			Level = 1;
			Ball = 1;
			Location = 1;
			Skill = 0;
			isChecked = true;
		}
		// Starting inventory: balls and locations 1 and 2, skills 0 and 1.
		if (_balls == null)
		{
			_balls = new List<int> { 1, 2 };
			isChecked = true;
		}
		if (_locations == null)
		{
			_locations = new List<int> { 1, 2 };
			isChecked = true;
		}
		if (_skills == null)
		{
			_skills = new List<int> { 0, 1 };
			isChecked = true;
		}
		foreach (StatisticsType statisticsType in Enum.GetValues(typeof(StatisticsType)))
		{
			if (_statistics.ContainsKey(statisticsType))
			{
				continue;
			}
			_statistics.Add(statisticsType, 0);
			isChecked = true;
		}
		return isChecked;
	}
	public override void CheckSave()
	{
		if (Money < 0)
		{
			Money = 0;
		}
		Level = Mathf.Clamp(Level, 1, App.MaxLevel);
		// At max level Xp is reset to 0, so no partial progress is carried there.
		if (Xp < 0 || Level == App.MaxLevel)
		{
			Xp = 0;
		}
		Avatar.Level = Level;
		Avatar.Ball = Ball;
		Avatar.Location = Location;
		// Avatar.Random is redrawn from 0 to 1000 on every call.
		Avatar.Random = VGRandom.Range(0, 1000);
	}
	public override string ToString()
	{
		return Sl.GetValue("PlayerData").ToFormat(PlayedTime / 60, Money, Level);
	}

	/// <summary>
	/// Positive amounts carry over through as many levels as they cover: with Level 3, Xp 40,
	/// amount 100 and GetLevelXp giving 100 for level 4 and 150 for level 5, Xp becomes 140, then
	/// 40 at Level 4 where the loop stops. Zero or negative amounts take the other branch.
	/// </summary>
	public void AddXp(int amount)
	{
		if (amount > 0)
		{
			Xp += amount;
			int needXp = App.GetLevelXp(Level + 1);
			while (Xp >= needXp)
			{
				Xp -= needXp;
				Level++;
				needXp = App.GetLevelXp(Level + 1);
				// Each level reached queues the ids of skills whose MinLevel equals it.
				_newSkills.AddRange(App.Skills.Where(s => s.MinLevel == Level).Select(s => s.Id));
			}
			// Clamped after the loop, which itself does not check App.MaxLevel.
			Level = Mathf.Clamp(Level, 1, App.MaxLevel);
			if (Level == App.MaxLevel)
			{
				Xp = 0;
			}
		}
		else
		{
			// Losses do nothing below App.MinLevelToRemoveXp; otherwise the level can drop only to
			// the value VGUtilites.RoundTo gives for Level and 10, raised to that minimum if
			// lower.
			if (Level < App.MinLevelToRemoveXp)
			{
				return;
			}
			int lastLevel = VGUtilites.RoundTo(Level, 10);
			if (lastLevel < App.MinLevelToRemoveXp)
			{
				lastLevel = App.MinLevelToRemoveXp;
			}
			Xp += amount;
			// While Xp is negative, GetLevelXp(Level) is added back and the level drops by one; at
			// lastLevel Xp is set to 0 instead, which ends the loop.
			while (Xp < 0)
			{
				Xp += App.GetLevelXp(Level);
				if (Level <= lastLevel)
				{
					Xp = 0;
				}
				else
				{
					Level--;
				}
			}
		}
	}
	/// <summary>
	/// Applies pending CarmaXp, which may be negative, through AddXp, clears it and counts one
	/// rating match; at 0 nothing changes, including the statistic.
	/// </summary>
	public void ProcessCarmaXp()
	{
		if (CarmaXp == 0)
		{
			return;
		}
		Debug.LogWarning("Process Carma " + CarmaXp);
		AddXp(CarmaXp);
		CarmaXp = 0;
		SetStatistics(StatisticsType.RatingMatches, 1, true);
	}

	private List<int> _balls, _locations, _skills;
	/// <summary>
	/// ToArray returns a new array, so callers cannot change the owned list through it.
	/// </summary>
	public int[] GetBalls()
	{
		return _balls.ToArray();
	}
	public bool HasBall(int ball)
	{
		return _balls.Contains(ball);
	}
	/// <summary>
	/// Duplicates are ignored; a newly owned ball is also queued as new.
	/// </summary>
	public void AddBall(int ball)
	{
		if (!HasBall(ball))
		{
			_balls.Add(ball);
			_newBalls.Add(ball);
		}
	}
	public int[] GetLocations() { return _locations.ToArray(); }
	public bool HasLocation(int location)
	{
		return _locations.Contains(location);
	}
	public void AddLocation(int location)
	{
		if (!HasLocation(location))
		{
			_locations.Add(location);
			_newLocations.Add(location);
		}
	}
	public int[] GetSkills() { return _skills.ToArray(); }
	public bool HasSkill(int skill)
	{
		return _skills.Contains(skill);
	}
	/// <summary>
	/// Unlike balls and locations, skills added here are not queued as new; _newSkills is filled
	/// only by AddXp.
	/// </summary>
	public void AddSkill(int skill)
	{
		if (!HasSkill(skill))
		{
			_skills.Add(skill);
		}
	}

	public int GetNewBallsCount() { return _newBalls.Count; }
	public bool HasNewBall(int newBall) { return _newBalls.Contains(newBall); }
	public void ClearNewBalls() { _newBalls.Clear(); }
	public void RemoveNewBall(int newBall) { _newBalls.Remove(newBall); }

	public int GetNewLocationsCount() { return _newLocations.Count; }
	public bool HasNewLocation(int newLocation) { return _newLocations.Contains(newLocation); }
	public void ClearNewLocations() { _newLocations.Clear(); }
	public void RemoveNewLocation(int newLocation) { _newLocations.Remove(newLocation); }

	public int GetNewSkillsCount() { return _newSkills.Count; }
	public bool HasNewSkill(int newSkill) { return _newSkills.Contains(newSkill); }
	public void ClearNewSkills() { _newSkills.Clear(); }

	/// <summary>
	/// With isAdd the value is added and the result clamped at zero from below; otherwise it is
	/// stored as given.
	/// </summary>
	public void SetStatistics(StatisticsType statisticsType, int value, bool isAdd = false)
	{
		if (isAdd)
		{
			_statistics[statisticsType] = Mathf.Clamp(_statistics[statisticsType] + value, 0, int.MaxValue);
		}
		else
		{
			_statistics[statisticsType] = value;
		}
	}
	/// <summary>
	/// The dictionary indexer throws KeyNotFoundException for a type CheckProperties has not added.
	/// </summary>
	public int GetStatistics(StatisticsType statisticsType)
	{
		return _statistics[statisticsType];
	}
}

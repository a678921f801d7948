/*
 * Skill kinds; ScoreMultiplier starts at 100, making BallScoreTypeCoeff equal 101.
 */
using UnityEngine;

public enum SkillType
{
	SniperBall,
	MultiBall,
	ScoreMultiplier = 100,
	BallScoreTypeCoeff,
}

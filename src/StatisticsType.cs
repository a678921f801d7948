/*
 * Statistic kinds, numbered in order from MaxScore 0 to RatingMatchesWins 6.
 */
using UnityEngine;

public enum StatisticsType
{
	MaxScore,
	MaxScoredBalls,
	MaxBallScore,
	Matches,
	OnlineMatches,
	RatingMatches,
	RatingMatchesWins
}

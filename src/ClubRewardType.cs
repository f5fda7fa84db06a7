/*
 * Names the kinds of club reward, such as milestone, rank and MVP.
 */
using UnityEngine;

public enum ClubRewardType
{
	MILESTONE,
	TOP_CLUB_RANK,
	MVP,
	YESTERDAY,
	COMMENDABLE,
	COMMENDATION
}

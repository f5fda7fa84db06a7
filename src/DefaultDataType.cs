/*
 * Names default data entries, such as the support id, version, email and club bonus settings.
 */
using System;
using UnityEngine;

[Serializable]
public enum DefaultDataType
{
	NONE,
	SUPPORT_ID,
	VERSION,
	EMAIL,
	CLUB_BONUS_CREDITS,
	CLUB_LEVELUP,
	CLUB_DALNEVEX
}

/*
 * Achievement visibility states, and whether an achievement is standard or incremental.
 */
using UnityEngine;

public enum GPAchievementState : int {
	STATE_UNLOCKED = 0,
	STATE_REVEALED = 1,
	STATE_HIDDEN = 2
}

public enum GPAchievementType : int {
	TYPE_STANDARD = 0,
	TYPE_INCREMENTAL = 1
}

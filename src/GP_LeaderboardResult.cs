/*
 * Leaderboard time spans, declared with TODAY as zero, and global or friends collections.
 */
using UnityEngine;

public enum GPBoardTimeSpan : int {
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
}


public enum GPCollectionType : int {
	GLOBAL = 0,
	FRIENDS = 1
}

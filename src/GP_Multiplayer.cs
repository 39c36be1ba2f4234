/*
 * Invitation kinds for real-time or turn-based play, and gift or wish requests.
 */
using UnityEngine;

public enum GP_InvitationType : int {
	INVITATION_TYPE_REAL_TIME = 0,
	INVITATION_TYPE_TURN_BASED = 1
}


public enum GPGameRequestType : int {
	TYPE_GIFT = 1,
	TYPE_WISH = 2
}

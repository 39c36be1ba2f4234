/*
 * Facebook app request action types, and whether a request is pending or deleted.
 */
using UnityEngine;


public enum FB_RequestActionType {
	Send = 0,
	AskFor = 1,
	Turn = 2,
	Undefined = 3
}

public enum FB_AppRequestState {
	Pending = 0,
	Deleted = 1
}

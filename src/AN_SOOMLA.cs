/*
 * Event stages and social providers for SOOMLA, both numbered from one, so zero matches no member.
 */
using UnityEngine;

//--------------------------------------
//	ENUMs
//--------------------------------------

public enum AN_SoomlaEventType : int {
	SOOMLA_EVENT_STARTED = 1,
	SOOMLA_EVENT_FINISHED = 2,
	SOOMLA_EVENT_CNACELED = 3,
	SOOMLA_EVENT_FAILED = 4
}

public enum AN_SoomlaSocialProvider : int {
	FACEBOOK = 1,
	TWITTER = 2,
	GOOGLE = 3 ,
	INSTAGRAM = 4
}

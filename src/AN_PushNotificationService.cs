/*
 * Lists push notification backends, numbered from zero, as selectable service options.
 */
using UnityEngine;

public enum AN_PushNotificationService : int {
	Google    = 0,
	OneSignal = 1,
	Parse     = 2
}

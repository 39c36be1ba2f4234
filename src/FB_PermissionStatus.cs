/*
 * Whether a Facebook permission was granted (zero) or declined (one).
 */
using UnityEngine;

public enum FB_PermissionStatus {
	Granted = 0,
	Declined = 1
}

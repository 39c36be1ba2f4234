/*
 * Permission state, activity result codes, a yes/no flag, camera format and capture size, and
 * external storage folders.
 */
using UnityEngine;


public enum AN_PermissionState: int{
	PERMISSION_GRANTED = 0,
	PERMISSION_DENIED = -1
}

/// <summary>
/// RESULT_OK is minus one, so success is not the default zero value.
/// </summary>
public enum AdroidActivityResultCodes  {
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1
}

public enum AN_Bool : int {
	Yes = 0,
	No = 1
}

public enum AndroidCameraImageFormat : int {
	JPG = 0,
	PNG = 1
}


public enum AN_CameraCaptureType : int {
	Thumbnail = 0,
	FullSizePhoto = 1
}

public enum AN_ExternalStorageType : int {
	Music= 0,
	Podcasts = 1,
	Ringtones = 2,
	Alarms = 3,
	Notifications = 4,
	Pictures = 5,
	Movies = 6,
	Download = 7,
	DCIM = 8,
	Documents = 9,
}

/*
 * Enumerations for Android license-check errors and results, Google gender values and purchase
 * states, each with a fixed integer code.
 */
using UnityEngine;


public enum AN_LicenseErrorCode : int {
	ERROR_NONE = 0,
	ERROR_RETRY = 1,
	ERROR_CHECK_IN_PROGRESS = 2,
	ERROR_INVALID_PACKAGE_NAME = 3,
	ERROR_INVALID_PUBLIC_KEY = 4,      
	ERROR_MISSING_PERMISSION = 5,      
	ERROR_NON_MATCHING_UID = 6,
	ERROR_NOT_MARKET_MANAGED = 7,
	ERROR_UNKNOWN = 8
}

public enum GoogleGender : int {
	Unknown = 0,
	Male = 1,
	Female = 2
}

/// <summary>
/// No values are given here, so members number from zero in declaration order.
/// </summary>
public enum AN_LicenseStatusCode {
	RESULT_ALLOW,
	RESULT_DONTALLOW,
	RESULT_ERROR
}

public enum GooglePurchaseState : int {
	PURCHASED = 0,
	CANCELED = 1,
	REFUNDED = 2,
}

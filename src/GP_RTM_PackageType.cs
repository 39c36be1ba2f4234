/*
 * Delivery mode for real-time packets; UNRELIABLE takes the value one implicitly.
 */
using UnityEngine;

//--------------------------------------
//  ENUM
//--------------------------------------

public enum GP_RTM_PackageType : int {
	RELIABLE = 0,
	UNRELIABLE
}

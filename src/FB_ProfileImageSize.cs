/*
 * Profile picture size choices for Facebook, numbered zero to three.
 */
using UnityEngine;


public enum FB_ProfileImageSize {
	large = 0,
	normal = 1,
	small = 2,
	square = 3
}

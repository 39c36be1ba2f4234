/*
 * Facebook gender values start at one, so zero names no member.
 */
using UnityEngine;

public enum FB_Gender {
	Male = 1,
	Female = 2
}

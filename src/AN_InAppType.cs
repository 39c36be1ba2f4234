/*
 * Defines three in-app product kinds as fixed integer codes, zero through two.
 */
using UnityEngine;

public enum AN_InAppType : int {
	Consumable = 0,
	NonConsumable = 1,
	Subscription = 2
}

/*
 * Four swipe directions: up, left, right and down, numbered zero to three.
 */
using UnityEngine;

public enum SwipeDirection : int {
	Up = 0,
	Left = 1,
	Right = 2,
	Down = 3
}

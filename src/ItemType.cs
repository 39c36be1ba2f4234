/*
 * Item kinds numbered zero to three, with None as the zero value.
 */
using UnityEngine;

public enum ItemType : int {
	None = 0,
	Train = 1,
	SlantTrain = 2,
	Barigade = 3
}

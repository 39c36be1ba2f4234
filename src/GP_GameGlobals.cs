/*
 * Connection states from unconfigured to connected, and log levels in increasing severity.
 */
using UnityEngine;


public enum GPConnectionState : int {
	STATE_UNCONFIGURED = 0,
	STATE_DISCONNECTED = 1,
	STATE_CONNECTING = 2,
	STATE_CONNECTED = 3
}

public enum GPLogLevel : int {
	VERBOSE = 0,
	INFO = 1,
	WARNING = 2,
	ERROR = 3
}

/*
 * HTTP verbs available for Facebook requests: GET, POST and DELETE.
 */
using UnityEngine;

public enum FB_HttpMethod {
	GET = 0,
	POST = 1,
	DELETE = 2
}

/*
 * Passes the message and its context object on to Debug.Log.
 */
using UnityEngine;

public static class JDebug {
	public static void Log(Object context, string message) {
		Debug.Log(message, context);
	}
}

/*
 * Passes messages straight through to Unity's Debug.Log and Debug.LogError.
 */
using UnityEngine;

public class BribeviaDebug
{
	public static void Log(string message)
	{
		Debug.Log(message);
	}

	public static void LogError(string message)
	{
		Debug.LogError(message);
	}
}

/*
 * Static log, warning and error entry points; as written, calls produce no output.
 */
using UnityEngine;

public class DebugEx
{
	public DebugEx() {}

	public static void Log(object obj, bool isForce = false)
	{
	}

	public static void LogWarning(object obj, bool isForce = false)
	{
	}
	
	public static void LogError(object obj, bool isForce = false)
	{
	}
}

/*
 * Logging wrappers that forward to UnityEngine.Debug only while enableDebug is true.
 */
using UnityEngine;
namespace MyDebug{
public class Debug
{

	/// <summary>
	/// Nothing in the class changes this value, so every call is dropped as written.
	/// </summary>
	private static bool enableDebug=false;

	public  static void Log(object message)
	{
		if(enableDebug)
		{
			UnityEngine.Debug.Log(message);
		}
	}

	public static void LogError(object message)
	{
		if(enableDebug)
		{
			UnityEngine.Debug.LogError(message);
		}
	}

	public static void LogWarning(object message)
	{
		if(enableDebug)
		{
			UnityEngine.Debug.LogWarning(message);
		}
	}
}
}

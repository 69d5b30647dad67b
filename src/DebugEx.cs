/*
 * Gates two categories of console logging, XML and ad, behind their own switches and Unity's
 * development-build flag. Both switches are private, start false and are set nowhere in this
 * class.
 */
using UnityEngine;

public static class DebugEx
{
	private static bool isxml = false;
	private static bool isad = false;

	private static bool IsEnable()
	{
		return Debug.isDebugBuild;
	}

	public static void XMLLog(object message)
	{
		if (isxml && IsEnable())
		{
			Debug.Log(message);
		}
	}

	public static void AdLog(object message)
	{
		if (isad && IsEnable())
		{
			Debug.Log(message);
		}
	}

	public static void XMLLogWarning(object message)
	{
		if (isxml && IsEnable())
		{
			Debug.LogWarning(message);
		}
	}

	public static void AdLogWarning(object message)
	{
		if (isad && IsEnable())
		{
			Debug.LogWarning(message);
		}
	}
}

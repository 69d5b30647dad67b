// Stand-in for the GrowthPush plug-in: keeps its initialisation and the events tracked; each tracked event
// prints "push: <event>". Nothing is registered with a push service.
using System;
using System.Collections.Generic;

public class GrowthPush
{
	public enum Environment { SANDBOX, RELEASE }

	public static bool IsInitialized { get; private set; }
	public static int ApplicationId { get; private set; }
	public static Environment CurrentEnvironment { get; private set; }
	public static readonly List<string> TrackedEvents = new List<string>();

	public static void Initialize(int applicationId, string secret, Environment environment, bool debug, string senderId)
	{
		ApplicationId = applicationId;
		CurrentEnvironment = environment;
		IsInitialized = true;
	}

	public static void TrackEvent(string name)
	{
		TrackedEvents.Add(name);
		Console.WriteLine("push: " + name);
	}

	public static void SetDeviceTags() { }
	public static void ClearBadge() { }
}

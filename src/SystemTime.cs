/*
 * Gives wall-clock seconds from DateTime.Now, and the seconds elapsed since the class was first
 * initialized.
 */
using System;

#region Using Directives
using UnityEngine;
#endregion

//*********************************************************************

/// <summary>
/// - システムタイム.
/// </summary>
public static class SystemTime {
	/// <summary>
	/// Set once, when the class is first used.
	/// </summary>
	private static double _timeAtLaunch = SystemTime.time;

	/// <summary>
	///  - 時間.
	/// </summary>
	public static double time {
		get {
			double seconds;
			long tick = DateTime.Now.Ticks;
			// A tick is 100 ns, so 10,000,000 ticks give 1.0 s.
			seconds = tick * 1.0e-7;
			return seconds;
		}
	}
	
	/// <summary>
	///  - システムタイム.
	/// </summary>
	public static double timeSinceLaunch {
		get {
			return SystemTime.time - SystemTime._timeAtLaunch;
		}
	}
}

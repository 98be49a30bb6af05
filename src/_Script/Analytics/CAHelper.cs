/*
 * A singleton component that restarts a stopwatch in Start and again in Update whenever more than
 * 10 seconds have passed. Its static ReportOnceASession logs the session time and then sets it to
 * zero.
 */
using System.Diagnostics;
using UnityEngine;

namespace SelbeDor
{
    public class CAHelper : Singleton<CAHelper>
    {
		private const int secondsBetweenCheckingPremiumState = 10;

		private Stopwatch lastCheckedPremiumStateStopwatch = new Stopwatch();

		void Start () {
			lastCheckedPremiumStateStopwatch.ResetAndStart();
		}

		void OnDestroy() {
		}


		void Update()
		{
			if (lastCheckedPremiumStateStopwatch.Elapsed.TotalSeconds > secondsBetweenCheckingPremiumState)
			{
				lastCheckedPremiumStateStopwatch.ResetAndStart();
			}
		}

		private void OnApplicationPause(bool paused)
		{
		}

		/// <summary>
		/// Because SessionTime is zeroed after logging, a second call reports whatever it holds
		/// after the reset, not the earlier total.
		/// </summary>
		public static void ReportOnceASession()
		{
			PlayerInfo.SessionTime.LogEvent(DeviceData.SessionTime);
			DeviceData.SessionTime = 0;
		}
    }
}

// Stand-in for the Unity Ads service: no network; an ad shown here runs at once and finishes.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		private static bool initialized;
		public static bool isShowing { get; private set; }
		public static bool isSupported { get { return true; } }

		public static void Initialize(string appId, bool testMode) { initialized = true; }

		public static bool IsReady(string zoneId) { return initialized && !isShowing; }

		public static void Show(string zoneId, ShowOptions options)
		{
			isShowing = true;
			Console.WriteLine("[ad " + zoneId + "]");
			isShowing = false;
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}

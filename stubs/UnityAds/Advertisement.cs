// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements). It is not the SDK: no video plays; Show
// logs and hands the callback the play's result, Finished unless a test sets resultOfShow.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported = true;
		public static bool allowPrecache;
		public static ShowResult resultOfShow = ShowResult.Finished;
		static string strGameId;

		public static void Initialize(string appId, bool testMode)
		{
			Debug.Log("[UnityAds] initialize game " + appId);
			strGameId = appId;
		}

		public static bool isReady(string zoneId)
		{
			return strGameId != null;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("[UnityAds] video for game " + strGameId + ": " + resultOfShow);
			if (options.resultCallback != null) options.resultCallback(resultOfShow);
		}
	}
}

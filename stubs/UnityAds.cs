// Stand-in for the Unity Ads service (UnityEngine.Advertisements): supported, and every placement is ready once initialized.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		const string defaultPlacement = "";
		internal static readonly HashSet<string> ready = new HashSet<string>();

		public static bool isSupported => true;

		/// <summary>
		/// testMode is ignored; only the default and video placements turn ready, at once.
		/// </summary>
		public static void Initialize(string gameId, bool testMode)
		{
			ready.Add(defaultPlacement);
			ready.Add("video");
			Host.Print("unity ads initialized " + gameId);
		}

		public static bool IsReady() => IsReady(defaultPlacement);
		public static bool IsReady(string placementId) => ready.Contains(placementId);
		public static void Show() => Show(defaultPlacement);
		public static void Show(string placementId) => Host.Print("unity ad shown " + (placementId == defaultPlacement ? "(default)" : placementId));
	}
}

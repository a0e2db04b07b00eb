// Stand-in for the Vungle ads plug-in: a placement has an ad once loadAd asked for it, and playing it uses it up.
using System.Collections.Generic;
using UnityEngine;

public static class Vungle
{
	internal static readonly HashSet<string> loaded = new HashSet<string>();

	public static void init(string appId) => Host.Print("vungle init " + appId);

	public static void loadAd(string placementId)
	{
		loaded.Add(placementId);
		Host.Print("vungle ad loaded " + placementId);
	}

	public static bool isAdvertAvailable(string placementId) => loaded.Contains(placementId);

	public static void playAd(string placementId)
	{
		loaded.Remove(placementId);
		Host.Print("vungle ad played " + placementId);
	}
}

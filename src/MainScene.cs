/*
 * Keeps a single background music object across scene loads, destroying the older one on reload,
 * and shows a banner ad.
 */
using UnityEngine;

public class MainScene : MonoBehaviour {

	public static GameObject BgMusic;
	public GameObject bgMusicInstance;

	private void Awake()
	{
		if (BgMusic != null) {
			DestroyImmediate (BgMusic);
		}
	}

	void Start () {
		BgMusic = bgMusicInstance;
		DontDestroyOnLoad(BgMusic);
		TsAdsManager.ShowBannerAd();
	}
}

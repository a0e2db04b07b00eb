/*
 * On start it sends three separate requests for this ServerID: the promo image, the target link
 * and a status text. Each result is stored on GameManager for ShowImage, and analytics is set up
 * too. A request is skipped when there is no internet, and a failed request only logs, leaving its
 * field unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class LoadImage : MonoBehaviour
{
	public int ServerID = 12;
	/// <summary>
	/// The cross-promotion server that answers the three requests.
	/// </summary>
	public string ServerAddress = "http://203.0.113.10";
	string WebUrl;
	Texture2D tex;
	WWW Link;

	// Use this for initialization
	void Start()
	{
		// The coroutines run side by side and may finish in any order, so each GameManager field
		// has to be checked on its own.
		StartCoroutine(LoadImageInternet());
		StartCoroutine(GetTextLInk());
		StartCoroutine(GetTextBool());
		Analytics.init();
	}

	IEnumerator LoadImageInternet()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			WebUrl = ServerAddress + "/unity-ads/api/getAdImg?id=" + ServerID;
			// A 4x4 placeholder; LoadImageIntoTexture replaces its size and pixels with the
			// downloaded image.
			tex = new Texture2D(4, 4, TextureFormat.DXT1, false);
			using WWW download = Link = new WWW(WebUrl);
			yield return Link;
			if (!string.IsNullOrEmpty(Link.error))
			{
				Debug.Log(Link.error);
				yield break;
			}
			Link.LoadImageIntoTexture(tex);
			// Assigned only after a successful download, so texture stays null on error and
			// ShowImage falls back to a video ad.
			GameManager.Instance.texture = tex;
			Analytics.LogEvent("Image is Loaded", "Image is Loaded", 1);
		}
	}


	IEnumerator GetTextLInk()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			using UnityWebRequest www = UnityWebRequest.Get(ServerAddress + "/unity-ads/api/getAdPs?id=" + ServerID);
			yield return www.SendWebRequest();

			if (www.isNetworkError || www.isHttpError)
			{
				Debug.Log(www.error);
			}
			else
			{
				// Stored as raw body text with no trimming or parsing.
				GameManager.Instance.link = www.downloadHandler.text;
				Debug.Log(www.downloadHandler.text);
				Analytics.LogEvent("The Game Link is ", GameManager.Instance.link, 1);
				Debug.Log("The Game Link is" + GameManager.Instance.link);
			}
		}
	}

	IEnumerator GetTextBool()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			using UnityWebRequest www = UnityWebRequest.Get(ServerAddress + "/unity-ads/api/getAdStatus?id=" + ServerID);
			yield return www.SendWebRequest();

			if (www.isNetworkError || www.isHttpError)
			{
				Debug.Log(www.error);
			}
			else
			{
				// Show results as text
				Debug.Log(www.downloadHandler.text);
				GameManager.Instance.boolyesno = www.downloadHandler.text;
			}
		}
	}
}

/*
 * Shows the server-provided promo card: it slides imageToDisplay into view, dims the background
 * and then freezes time until one of two buttons closes the card. If the promo data is incomplete
 * or points to this game's own store page, it shows a Unity ad instead.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShowImage : MonoBehaviour
{
	public GameObject imageToDisplay;
	[HideInInspector]
	public string mygamelink;
	public Image blackTexture;

	public void showimage()
	{
		// This app's store address, compared with the server link so the game never promotes
		// itself.
		mygamelink = "https://play.google.com/store/apps/details?id=" + Application.identifier;
		Debug.Log("inside the function" + mygamelink);
		// All three server results must be present, and the status must equal true.
		if (GameManager.Instance.boolyesno == "true" && GameManager.Instance.link != null && GameManager.Instance.texture != null && mygamelink != GameManager.Instance.link)
		{
			// The sprite covers the whole texture, with its pivot at the bottom-left corner.
			imageToDisplay.GetComponent<Image>().sprite = Sprite.Create(GameManager.Instance.texture, new Rect(0, 0, GameManager.Instance.texture.width, GameManager.Instance.texture.height), new Vector2(0, 0));
			blackTexture.DOColor(new Color(0,0,0,0.5f), 1);
			imageToDisplay.transform.DOLocalMoveX(0, 0.7f).SetDelay(0.2f).SetEase(Ease.OutBack).OnComplete
					(() =>
					{
						Analytics.LogEvent("The People Who see Ad", "Dialog Appearance", 1);
						// Gameplay pauses once the card has arrived; crossbutton and adLinkbutton
						// set timeScale back to 1.
						Time.timeScale = 0;
					});
		}
		else
		{
			TsAdsManager.ShowUnityAd();
			Analytics.LogEvent("Ad is not come", "Ad is not come", 1);
		}
	}

	public void crossbutton()
	{
		// Time is restored before the closing tweens start, because with timeScale at 0 those
		// tweens would not move.
		Time.timeScale = 1;
		Analytics.LogEvent("The People Who Press Cross Button", "Cross Button Press", 1);
		blackTexture.DOColor(new Color(0, 0, 0, 0), 1);
		// Sends the card far off to the left, out of view.
		imageToDisplay.transform.DOLocalMove(new Vector3(-11112.95f, -1.66f, 1), 0.7f).SetDelay(0.2f).SetEase(Ease.OutBack);
	}

	public void adLinkbutton()
	{
		Time.timeScale = 1;
		Analytics.LogEvent("The People Who Press Install Button", "Cross Button Press", 1);
		blackTexture.DOColor(new Color(0, 0, 0, 0), 1);
		imageToDisplay.transform.DOLocalMove(new Vector3(-11112.95f, -1.66f, 1), 0.7f).SetDelay(0.2f).SetEase(Ease.OutBack);
			string link = GameManager.Instance.link;
			if (IsOpenableLink(link))
			{
				Application.OpenURL(link);
			}
	}

	/// <summary>
	/// Accepts only absolute http, https or market URIs after trimming; null or unparsable text
	/// returns false, so nothing is opened.
	/// </summary>
	private static bool IsOpenableLink(string link)
	{
		System.Uri uri;
		if (link == null || !System.Uri.TryCreate(link.Trim(), System.UriKind.Absolute, out uri))
		{
			return false;
		}
		return uri.Scheme == System.Uri.UriSchemeHttps || uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == "market";
	}
}

/*
 * Adjusts the pause popup's remove-ads button at start. If ads are already removed, the button is
 * disabled, recoloured and relabelled. Otherwise, if in-app purchases are off, it is hidden and
 * the content height is set to iosContentHeight.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class PausePopup : MonoBehaviour
{
	public Button adsButton;

	public Image adsImg;

	public Text adsText;

	public RectTransform content;

	public int iosContentHeight;

	private void Start()
	{
		if (GeneralSettings.AdsDisabled)
		{
			adsButton.enabled = false;
			adsImg.color = new Color(99f / 255f, 182f / 255f, 134f / 255f);
			adsText.text = "Ads Removed";
		}
		else if (BuildConfig.INAPP_OFF)
		{
			adsButton.gameObject.SetActive(false);
			content.sizeDelta = new Vector2(content.sizeDelta.x, iosContentHeight);
		}
	}
}

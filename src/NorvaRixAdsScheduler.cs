/*
 * Fills the instantiated ad window from NorvaRixAd when it starts, through Transform.Find paths
 * that must match the prefab's hierarchy. Closing destroys the window and notifies the listener.
 * Downloading notifies the listener, reports the click for the ad key, opens the game URL and
 * destroys the window.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class NorvaRixAdsScheduler : MonoBehaviour
{		
	void Start ()
	{
		transform.Find("Panel/BodyPanel/Image").GetComponent<Image>().sprite = NorvaRixAd.sprite;
		transform.Find("Panel/BodyPanel/Header/headerText").GetComponent<Text>().text = NorvaRixAd.Name;
		if (Application.systemLanguage == SystemLanguage.Russian)
		{
			transform.Find("Panel/BodyPanel/GoBtn/Text").GetComponent<Text>().text = "Скачать";
		}
	}

	public void onClose()
	{
		Destroy(this.gameObject);
		if (NorvaRixAds.Listener != null)
			NorvaRixAds.Listener.onClose();
	}

	public void onDownload()
	{
		if (NorvaRixAds.Listener != null)
			NorvaRixAds.Listener.onClose();
		StartCoroutine(sendClick());
        Application.OpenURL(NorvaRixAd.GameURL);
        Destroy(this.gameObject);
	}

    private IEnumerator sendClick()
    {
		string url = "http://www.ads.example/api/games/" + NorvaRixAd.Key + "/click/";

		WWW www = new WWW(url);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
		}
		else
		{
			Debug.Log("WWW Error: " + www.error);
		}
    }
}

/*
 * Shows an icon for the NorvaRixAd entry and a popup it can open. Start reparents the icon under
 * the "CanvasNorvarix" canvas, builds the popup from a prefab, fills it with NorvaRixAd's sprite
 * and name, wires its two buttons and hides it. onCallIntersitial reopens and refreshes the popup;
 * its download button notifies NorvaRixAds.Listener, sends a click request in a coroutine and
 * opens NorvaRixAd.GameURL. Update restyles the icon every frame once a sprite exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NorvaRixAdsSchedulerIcon : MonoBehaviour {
    public GameObject intersitial;
    public GameObject intersitialObj;

    void Start() {
        // The object is reparented under the canvas named "CanvasNorvarix", so that canvas must
        // exist before Start runs or Find returns null and this throws.
        gameObject.transform.SetParent(GameObject.Find( "CanvasNorvarix").transform, false);
        // Placed at (50, -50) relative to the canvas at first; Update later moves it to anchored
        // (-30, -30) once a sprite is present.
        gameObject.transform.localPosition = new Vector2(50, -50);

        gameObject.GetComponent<Image>().sprite = NorvaRixAd.sprite;

        // A prefab set in the inspector takes priority; only when it is empty is one loaded from
        // Resources.
        if (intersitial == null)
            intersitial = Resources.Load("NorvaRixAdsPrefabs/NorvaRixAdsIconIntersitial") as GameObject;

        intersitialObj = Instantiate(intersitial);
        // These child paths must exist in the prefab, otherwise Find returns null and GetComponent
        // throws.
        intersitialObj.transform.Find("Panel/BodyPanel/Image").GetComponent<Image>().sprite = NorvaRixAd.sprite;
        intersitialObj.transform.Find("Panel/BodyPanel/Header/headerText").GetComponent<Text>().text = NorvaRixAd.Name;

        //check for ru language
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            // Only the button label changes, and only for a Russian system language.
            intersitialObj.transform.Find("Panel/BodyPanel/GoBtn/Text").GetComponent<Text>().text = "Скачать";
        }

        intersitialObj.transform.Find("Panel/BodyPanel/GoBtn").GetComponent<Button>().onClick.AddListener(() => onDownload());
        intersitialObj.transform.Find("Panel/BodyPanel/Header/closeBtn").GetComponent<Button>().onClick.AddListener(() => onClose());

        // The popup starts hidden; onCallIntersitial is what shows it.
        intersitialObj.SetActive(false);
    }

    public void onClose()
    {
        intersitialObj.SetActive(false);
        if (NorvaRixAds.Listener != null)
            NorvaRixAds.Listener.onClose();
    }

    public void onDownload()
    {
        // A download is reported to the listener through onClose as well, before the click request
        // and the link open.
        if (NorvaRixAds.Listener != null)
            NorvaRixAds.Listener.onClose();
        // The coroutine runs on this component, so deactivating the icon's object stops it.
        StartCoroutine(sendClick());

        Application.OpenURL(NorvaRixAd.GameURL);
        intersitialObj.SetActive(false);
    }

    /// <summary>
    /// Sprite and name are re-read on every call, so the popup shows NorvaRixAd's values at that
    /// moment.
    /// </summary>
    public void onCallIntersitial()
    {
        intersitialObj.SetActive(true);
        intersitialObj.transform.Find("Panel/BodyPanel/Image").GetComponent<Image>().sprite = NorvaRixAd.sprite;
        intersitialObj.transform.Find("Panel/BodyPanel/Header/headerText").GetComponent<Text>().text = NorvaRixAd.Name;

        //check for ru language
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            intersitialObj.transform.Find("Panel/BodyPanel/GoBtn/Text").GetComponent<Text>().text = "Скачать";
        }
    }

    IEnumerator sendClick()
    {
        string str = "http://www.norvarix.me/api/startscreen/" + NorvaRixAd.Key + "/click/";

        WWW www = new WWW(str);
        // Waits for the request to complete; success does nothing and only an error is logged.
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {

        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
        }
    }


    void Update()
    {
        // Until a sprite exists the icon keeps its prefab look; afterwards every frame re-enables
        // the button, re-sets the sprite, moves it, makes it opaque white and shows its "Text"
        // child.
        if (NorvaRixAd.sprite != null)
        {
            GetComponent<Button>().interactable = true;
            GetComponent<Image>().sprite = NorvaRixAd.sprite;
            GetComponent<RectTransform>().anchoredPosition = new Vector2(-30, -30);
            GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            transform.Find("Text").gameObject.SetActive(true);
        }
    }
}

/*
 * Binds a toggle to a PlayerPrefs flag under NonPersonKey, where "0" (also the default when
 * absent) shows the toggle on and "1" shows it off. Change flips the toggle, destroys the banner,
 * stores the opposite flag and requests a new banner and interstitial. The toggle stays locked
 * until CheckBox_On next sees ADS.BannerOn true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class PersonolizedAdsCheck : MonoBehaviour
{
    [SerializeField] private Toggle CheckBox;

    public const string NonPersonKey = "PersonolizedAdsCheck.NonPersonKey";
    #region MAIN

    private void OnEnable()
    {
        if (PlayerPrefs.GetString(NonPersonKey, "0").Equals("0"))
        {
            if (CheckBox != null) CheckBox.isOn = true;
        }
        else
        {
            if (CheckBox != null) CheckBox.isOn = false;
        }
        StartCoroutine(CheckBox_On());
    }

    public void Change()
    {
        // Ignored while the toggle is locked or no banner is on.
        if (CheckBox.interactable && ADS.BannerOn)
        {
            if (CheckBox != null) CheckBox.isOn = !CheckBox.isOn;
            FindObjectOfType<ADS>().DestroyBanner();
            CheckBox.interactable = false;
            Change_Accept();
        }
    }

    private void Change_Accept()
    {
        // Both branches request the same ads; only the stored flag differs.
        if (PlayerPrefs.GetString(NonPersonKey, "0").Equals("0"))
        {
            PlayerPrefs.SetString(NonPersonKey, "1");
            ADS.Instance.RequestBanner();
            ADS.Instance.RequestInterstitial();
        }
        else
        {
            PlayerPrefs.SetString(NonPersonKey, "0");
            ADS.Instance.RequestBanner();
            ADS.Instance.RequestInterstitial();
        }
    }

    #endregion

    #region COROUTINES
    IEnumerator CheckBox_On()
    {
        // Never ends on its own, polling once per frame; each OnEnable starts another.
        while (true)
        {
            if (ADS.BannerOn) CheckBox.interactable = true;
            yield return null;
        }
    }
    #endregion
}

/*
 * Animated ad prompt. SetText fills the text and shows it, and half a second later time is frozen
 * with timeScale 0. The meaning of the Yes and No choices comes from StaticVar.mModeDial, which
 * callers set before SetText.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogAds : MonoBehaviour
{
    public void onClickAdsNo()
    {
        SoundBar.Instance.PlayClick();
        CloseDial();
        // Declining in "end_game" mode also leaves for SelectScreen through ADS.ShowBack; in other
        // modes it only closes.
        if (StaticVar.mModeDial.Equals("end_game"))
        {
            Time.timeScale = 1;
            ADS.Instance.ShowBack("SelectScreen");
        }
    }
    public void onClickAdsYes()
    {
        SoundBar.Instance.PlayClick();
        ADS.Instance.ShowVideoAds();
    }

    public void SetText(string text)
    {
        transform.Find("bg/text_ads").GetComponent<Text>().text = text;
        ShowDial();
    }
    private void ShowDial()
    {
        if (!GetComponent<Animator>().enabled)
            GetComponent<Animator>().enabled = true;
        GetComponent<Animator>().SetBool("show", true);
        Invoke("StopTime", 0.5f);
    }
    /// <summary>
    /// Closing restores timeScale even if StopTime already ran, and cancels it if it has not.
    /// </summary>
    public void CloseDial()
    {
        CancelInvoke("StopTime");
        Time.timeScale = 1;
        GetComponent<Animator>().SetBool("show", false);
    }
    private void StopTime()
    {
        Time.timeScale = 0;
    }
}

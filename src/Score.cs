/*
 * Shows StaticVar.score in the "text" child and opens ad dialogs for bonus coins ("coin") or
 * doubled in-game coins ("coin_double"). UpdateScore applies a signed delta, so purchases pass
 * negative amounts. NoMoney plays the Animator animation.
 */
using UnityEngine;
using Firebase.Analytics;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    private void Start()
    {
        UpdateScore(0);
        if(StaticVar.isDoubleCoinsInGame)
        {
            HideButtonDoubleCoins();
        }
    }

    public void UpdateScore(int delta)
    {
        StaticVar.score += delta;
        transform.Find("text").GetComponent<Text>().text = StaticVar.score.ToString();
        // Whenever a "btn_2x" child exists, every score change also plays the NoMoney animation.
        if(transform.Find("btn_2x"))
            NoMoney();
    }
    public void ShowDialAds()
    {
        SoundBar.Instance.PlayClick();
        StaticVar.mModeDial = "coin";
        FindObjectOfType<DialogAds>().SetText(
         string.Format(Localizator.GetTextValue("ads"), StaticVar.coinNominalAds));
    }
    public void ShowDialAdsDoubleCoinsInGame()
    {
        SoundBar.Instance.PlayClick();
        StaticVar.mModeDial = "coin_double";
        FindObjectOfType<DialogAds>().SetText(Localizator.GetTextValue("ads_coin_double"));
    }
    public void HideButtonDoubleCoins()
    {
        if (transform.Find("btn_2x"))
            transform.Find("btn_2x").gameObject.SetActive(false);
    }
    public void NoMoney()
    {
        // If the Animator is disabled, the call only enables it without setting the trigger; later
        // calls fire the "show" trigger.
        if (GetComponent<Animator>().enabled)
            GetComponent<Animator>().SetTrigger("show");
        else
            GetComponent<Animator>().enabled = true;
    }
}

/*
 * Next button for leaving car selection. Pressing moves the "icon" child 20 units right and
 * releasing moves it back. Release then checks whether the current car still has to be bought,
 * whether it is affordable and whether gas is at least half of fullGas. If all pass it buys the
 * car when needed and goes to NextScene through ADS.Show. A shortfall in money shows a message
 * instead, and low gas opens the DialogAds prompt in "add_gas" mode.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class ButtonNext : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public string NextScene;

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.Find("icon").localPosition += new Vector3(-20, 0, 0);
        CheckCar();
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        SoundBar.Instance.PlayClick();
        transform.Find("icon").localPosition += new Vector3(+20, 0, 0);
    }

    private void CheckCar()
    {
        // closeCar 1 means the car must still be paid for. Money is checked before gas, so a
        // player short of both sees the no-money message. The half tank uses integer division,
        // e.g. fullGas 999 needs 499.
        if (StaticVar.closeCar[StaticVar.currentCar] == 1)
        {
            if (StaticVar.score >= StaticVar.priceCar[StaticVar.currentCar])
                if (StaticVar.currentGas >= StaticVar.fullGas / 2)
                {
                    FindObjectOfType<Score>().UpdateScore(-StaticVar.priceCar[StaticVar.currentCar]);
                    StaticVar.closeCar[StaticVar.currentCar] = 0;
                    // The purchase is stored in PlayerPrefs under "closeCar" followed by the car
                    // index, e.g. "closeCar3".
                    PlayerPrefs.SetInt("closeCar" + StaticVar.currentCar, 0);
                    FirebaseAnalytics.LogEvent("Контент", "Машина", StaticVar.currentCar.ToString());
                    if (StaticVar.isMusic == 1) SoundBar.Instance.BG.Stop();
                    ADS.Instance.Show(NextScene);
                }
                else
                {
                    NoGas();
                }
            else
            {
                FindObjectOfType<Snackbox>().ShowMessage(Localizator.GetTextValue("message_no_money"));
                FindObjectOfType<Score>().NoMoney();
            }
        }
        else
        {
            if (StaticVar.currentGas >= StaticVar.fullGas / 2)
            {
                FirebaseAnalytics.LogEvent("Контент", "Машина", StaticVar.currentCar.ToString());
                if (StaticVar.isMusic == 1) SoundBar.Instance.BG.Stop();
                ADS.Instance.Show(NextScene);
            }
            else
            {
                NoGas();
            }
        }
    }
    public void NoGas()
    {
        SoundBar.Instance.PlayClick();
        StaticVar.mModeDial = "add_gas";
        // Missing gas is shown as mm:ss; e.g. fullGas 1000 and currentGas 250 give 750, formatted
        // as 12:30.
        int missingGas = StaticVar.fullGas - StaticVar.currentGas;
        int seconds = missingGas % 60;
        int minutes = missingGas / 60;

        FindObjectOfType<DialogAds>().SetText(
         string.Format(Localizator.GetTextValue("ads_end_game"),
         string.Format("{0:00}:{1:00}", minutes, seconds)));
    }
}

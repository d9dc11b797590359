/*
 * Fuel countdown started on each OnEnable. Once a second it shows StaticVar.currentGas in the
 * "text" child and, while isCarGo is set, subtracts 10. When gas runs out it opens the end-game ad
 * dialog with the missing gas as mm:ss. onClickAddGas opens the same dialog in "add_gas" mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gas : MonoBehaviour
{
    private void OnEnable()
    {
        UseGas();
    }
    public void UseGas()
    {
        StartCoroutine(Timer());
    }
    public void onClickAddGas()
    {
        SoundBar.Instance.PlayClick();
        StaticVar.mModeDial = "add_gas";
        FindObjectOfType<DialogAds>().SetText(Localizator.GetTextValue("ads_gas"));
    }
    public void EndGame()
    {
        SoundBar.Instance.PlayClick();
        StaticVar.mModeDial = "end_game";

        int missingGas = StaticVar.fullGas - StaticVar.currentGas;
        int seconds = missingGas % 60;
        int minutes = missingGas / 60;

        FindObjectOfType<DialogAds>().SetText(
         string.Format( Localizator.GetTextValue("ads_end_game"), 
         string.Format("{0:00}:{1:00}", minutes, seconds)));
    }
    IEnumerator Timer()
    {
        while (StaticVar.currentGas > 0)
        {
            transform.Find("text").GetComponent<Text>().text = StaticVar.currentGas.ToString();
            // The loop keeps ticking and redrawing while the car is stopped. It exits at 0 or
            // below; e.g. 25 shows 25, 15, 5 and ends at -5.
            if(StaticVar.isCarGo)
                StaticVar.currentGas -= 10;
            yield return new WaitForSeconds(1f);
        }
        EndGame();
    }
}

/*
 * Fills the car info panel for StaticVar.currentCar with the localized name from key "namecar"
 * plus the index, and with the price, whose block is hidden once closeCar is 0 for that car.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class CarInfo : MonoBehaviour
{
    private void Start()
    {
        UpdateInfoCar();
    }
    public void UpdateInfoCar()
    {
        transform.Find("name/text").GetComponent<Text>().text = Localizator.GetTextValue("namecar" + StaticVar.currentCar);
        if (StaticVar.closeCar[StaticVar.currentCar] == 0)
        {
            transform.Find("price").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("price").gameObject.SetActive(true);
            transform.Find("price/text").GetComponent<Text>().text = StaticVar.priceCar[StaticVar.currentCar].ToString();
        }
    }
}

/*
 * Spawns the car prefab at index StaticVar.currentCar under UserTarget when the scene wakes.
 * ResetCar moves the live WheelDrive car to local position (0, 1, 0) and stops it.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class GameUI : MonoBehaviour
{
	public Transform UserTarget;
	public GameObject[] Cars;
	void Awake()
	{
		Instantiate(Cars[StaticVar.currentCar], UserTarget);
	}
	public void ResetCar()
	{
		FirebaseAnalytics.LogEvent("КнопкаРестартПозицииМашины");
		if (FindObjectOfType<WheelDrive>())
		{
			FindObjectOfType<WheelDrive>().transform.localPosition = new Vector3(0, 1, 0);
			FindObjectOfType<WheelDrive>().StopCarS();
		}
	}
}

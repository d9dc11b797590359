/*
 * Refills StaticVar.currentGas by one unit per second, clamped to 0..fullGas. It also counts real
 * time spent away: the clock is saved on pause and destroy, and the elapsed seconds are added on
 * start and resume. While the app runs, Timer adds a unit each second only when StaticVar.isGame
 * is false.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GasUI : MonoBehaviour
{
	void Start()
	{
		DateTime date = DateTime.Now;
		DateTime current = DateTime.Parse(PlayerPrefs.GetString("currentTime", date.ToString()));
		TimeSpan timeSpan = date.Subtract(current);
		// Example: saved 10:00:00 and now 10:02:30 gives 150 seconds added before clamping. When
		// nothing has been saved, the default is the current time, so almost nothing is added.
		int seconds = (int)timeSpan.TotalSeconds;
		StaticVar.currentGas += seconds;
		// A clock set backwards makes seconds negative, hence the floor at 0.
		if (StaticVar.currentGas < 0) StaticVar.currentGas = 0;
		if (StaticVar.currentGas > StaticVar.fullGas) StaticVar.currentGas = StaticVar.fullGas;		
		StartCoroutine(Timer());
	}
	IEnumerator Timer()
	{
		while (true)
		{
			if (!StaticVar.isGame)
			{
				if (StaticVar.currentGas < StaticVar.fullGas)
					StaticVar.currentGas += 1;
			}
			yield return new WaitForSeconds(1);
		}
	}
	void OnDestroy()
	{
		PlayerPrefs.SetString("currentTime", DateTime.Now.ToString());
	}
	void OnApplicationPause(bool pause)
	{
		if (pause)
			PlayerPrefs.SetString("currentTime", DateTime.Now.ToString());
		else
		{
			DateTime date = DateTime.Now;
			DateTime current = DateTime.Parse(PlayerPrefs.GetString("currentTime", date.ToString()));
			TimeSpan timeSpan = date.Subtract(current);
			int seconds = (int)timeSpan.TotalSeconds;
			StaticVar.currentGas += seconds;
			if (StaticVar.currentGas < 0) StaticVar.currentGas = 0;
			if (StaticVar.currentGas > StaticVar.fullGas) StaticVar.currentGas = StaticVar.fullGas;

		}
	}
}

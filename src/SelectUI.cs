/*
 * Runs the car selection carousel. A horizontal swipe on the first touch steps
 * StaticVar.currentCar by one and slides the cars container by posX. Each step moves the Shine
 * component from the old car to the new one and refreshes CarInfo and the page dots. processSwipe
 * blocks further swipes until Translation finishes. Start offsets the container by -posX times the
 * current index, so the stored choice shows at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SelectUI : MonoBehaviour
{
	public float timeMove, posX;
	public Image[] dots;
	public Shine[] carsRot;
	public GameObject cars;
	public CarInfo infoCars;
	bool processSwipe;

	void Start()
	{
		infoCars.UpdateInfoCar();
		UpdateDots();
		// Example: posX 10 and currentCar 2 put the container at x = -20.
		cars.transform.position = new Vector3(-posX * StaticVar.currentCar, 0, 0);
		carsRot[StaticVar.currentCar].enabled = true;
		if (StaticVar.isMusic == 1 && !SoundBar.Instance.BG.isPlaying) SoundBar.Instance.BG.Play();
	}
	void MoveRight()
	{
		// MoveRight steps back one car, stopping at index 0.
		if (!processSwipe && StaticVar.currentCar > 0)
		{
			SoundBar.Instance.PlayClick();
			processSwipe = true;
			carsRot[StaticVar.currentCar].enabled = false;
			StaticVar.currentCar--;
			carsRot[StaticVar.currentCar].enabled = true;
			infoCars.UpdateInfoCar();
			UpdateDots();
			StartCoroutine(Translation(cars.transform, cars.transform.position, cars.transform.position + new Vector3(posX, cars.transform.position.y, cars.transform.position.z), timeMove));
		}
	}
	void MoveLeft()
	{
		// dots.Length sets the upper bound, so carsRot needs at least as many entries as dots.
		if (!processSwipe && StaticVar.currentCar < dots.Length - 1)
		{
			SoundBar.Instance.PlayClick();
			processSwipe = true;
			carsRot[StaticVar.currentCar].enabled = false;
			StaticVar.currentCar++;
			carsRot[StaticVar.currentCar].enabled = true;
			infoCars.UpdateInfoCar();
			UpdateDots();
			StartCoroutine(Translation(cars.transform, cars.transform.position, cars.transform.position + new Vector3(-posX, cars.transform.position.y, cars.transform.position.z), timeMove));
		}
	}
	void Update()
	{
		if (Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			switch (touch.phase)
			{
				case TouchPhase.Began:
					startPos = touch.position;
					break;
				case TouchPhase.Ended:
					float swipeDistHorizontal = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
					if (swipeDistHorizontal > minSwipeDistX)
					{
						// Only horizontal travel is measured, so a mostly vertical drag still
						// counts once its x distance passes minSwipeDistX. A rightward swipe shows
						// the previous car and a leftward swipe shows the next one.
						float swipeValue = Mathf.Sign(touch.position.x - startPos.x);
						if (swipeValue > 0)
						{
							MoveRight();
						}
						else if (swipeValue < 0)
						{
							MoveLeft();
						}
					}
					break;
			}
		}
	}
	public float minSwipeDistX;
	private Vector2 startPos;
	public IEnumerator Translation(Transform thisTransform, Vector3 startPos, Vector3 endPos, float value)
	{
		// Example: value 0.5 gives rate 2, so t reaches 1 after about half a second. SmoothStep
		// clamps t, so an overshooting last frame still lands exactly on endPos.
		float rate = 1f / value;
		float t = 0f;
		while (t < 1f)
		{
			t += Time.deltaTime * rate;
			thisTransform.position = Vector3.Lerp(startPos, endPos, Mathf.SmoothStep(0f, 1f, t));
			yield return null;
		}
		processSwipe = false;
	}
	void UpdateDots()
	{
		for (int i = 0; i < dots.Length; i++)
		{
			if (i == StaticVar.currentCar)
			{
				dots[i].color = Color.white;
			}
			else
			{
				dots[i].color = Color.gray;
			}
		}
	}
}

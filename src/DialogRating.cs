/*
 * Runs the rate-the-game dialog. Touching a star lights that star and every star before it.
 * Releasing on one of the first three stars turns the dialog into a comment form, and releasing on
 * a higher star opens the store page and closes the dialog. ShowDial and CloseDial toggle the
 * Animator's "show" flag and hide or show the front car lights. Cancel and any rating clear
 * showRating in both StaticVar and PlayerPrefs, while Later leaves it set.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;


public class DialogRating : MonoBehaviour {

	public Image[] Star;
	public Sprite StarOn;
	public Sprite StarOff;
	public GameObject ButtonSend, ButtonLater;
	public Text DialogText;
	public InputField CommentUser;

	public void onTouchDownStar(int count)
	{
		// count is a zero-based star index, so count + 1 is the star number that gets logged; for
		// example, count 2 logs 3 and lights stars 0, 1 and 2.
		FirebaseAnalytics.LogEvent("ЭкранОценки", "КоличествоЗвезд", count + 1);
		for (int i = 0; i < Star.Length; i++)
		{
			if (i <= count)
			{
				Star[i].sprite = StarOn;
			}
			else
			{
				Star[i].sprite = StarOff;
			}
		}		
	}

	// Кнопка оценки
	public void onTouchUpStar(int count)
	{
		SoundBar.Instance.PlayClick();
		StaticVar.showRating = 0;
		PlayerPrefs.SetInt("showRating", 0);
		// Indices 0 to 2 (one to three stars) hide the stars and show the comment field with the
		// Send button. Index 3 and above open the store listing for this app's identifier.
		if (count < 3)
		{
			foreach (Image im in Star)
			{
				im.gameObject.SetActive(false);
			}
			ButtonSend.SetActive(true);
			ButtonLater.SetActive(false);
			DialogText.text = Localizator.GetTextValue("ask_comment");
			CommentUser.gameObject.SetActive(true);
		}
		else
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
			CloseDial();
		}
	}
	public void onClickCancel()
	{
		SoundBar.Instance.PlayClick();
		StaticVar.showRating = 0;
		PlayerPrefs.SetInt("showRating", 0);
		CloseDial();
	}
	public void onClickLater()
	{
		SoundBar.Instance.PlayClick();
		CloseDial();
	}
	public void onClickSend()
	{
		SoundBar.Instance.PlayClick();
		CloseDial();
	}
	void ResetDialog()
	{
		foreach (Image im in Star)
		{
			im.gameObject.SetActive(true);
		}
		ButtonSend.SetActive(false);
		ButtonLater.SetActive(true);
		DialogText.text = Localizator.GetTextValue("rate_text");
		CommentUser.gameObject.SetActive(false);
	}
	
	public void ShowDial()
	{
		// The Animator is switched on at the first show, so setting the flag right after it can
		// start the show animation.
		if (!GetComponent<Animator>().enabled)   GetComponent<Animator>().enabled = true;
		GetComponent<Animator>().SetBool("show", true);
		if (FindObjectOfType<CarLightsInStart>() != null)
			FindObjectOfType<CarLightsInStart>().Front.SetActive(false);
		// Restores the stars, buttons and prompt text that an earlier low rating replaced with the
		// comment form.
		ResetDialog();
	}
	void CloseDial()
	{
		GetComponent<Animator>().SetBool("show", false);

		if (FindObjectOfType<CarLightsInStart>() != null)
			FindObjectOfType<CarLightsInStart>().Front.SetActive(true);
	}
}

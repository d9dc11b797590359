/*
 * Controls the start screen. Awake sets the Localizator language to Russian for a Russian system
 * and to English otherwise, so LocalizedText components that read strings in Start get the chosen
 * language. Each button logs an analytics event and plays a click. More-games and rating also
 * increment ADS.countADS, and start hands off to ADS before the select screen.
 */
using UnityEngine;

public class StartUI : MonoBehaviour
{

	public GameObject ButtonMoreGames;

	void Awake()
	{
		SetLanguage();
	}
	void SetLanguage()
	{
		switch (Application.systemLanguage)
		{
			case SystemLanguage.Russian:
				Localizator.activeLanguage = Language.RUSSIAN;
				break;
			default:
				Localizator.activeLanguage = Language.ENGLISH;
				break;
		}
	}
	void Start()
	{
			ButtonMoreGames.SetActive(true);
			// Until the privacy window flag is saved as non-zero, the front car lights are turned
			// off.
			if (PlayerPrefs.GetInt("PrivacyPolicyApplyWindow.Appear", 0) == 0)
				FindObjectOfType<CarLightsInStart>().Front.SetActive(false);
	}
	public void onClickStart()
	{
		AnalHelper.SendButtonEvent("START_SCREEN", AnalHelper.StandartButton.START);
		SoundBar.Instance.PlayClick();
		if (FindObjectOfType<CarLightsInStart>() != null)
			FindObjectOfType<CarLightsInStart>().Front.SetActive(false);
		ADS.Instance.Show("SelectScreen");
	}
	public void onClickMoreGames()
	{
		AnalHelper.SendButtonEvent("START_SCREEN", AnalHelper.StandartButton.MORE_GAMES);
		ADS.countADS++;
		SoundBar.Instance.PlayClick();
		// The store's developer page opens after a 0.3 second delay.
		Invoke("OpenAkkaunt", 0.3f);
	}
	void OpenAkkaunt()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
	}
	public void onClickRating()
	{
		AnalHelper.SendButtonEvent("START_SCREEN", AnalHelper.StandartButton.RATING);
		ADS.countADS++;
		SoundBar.Instance.PlayClick();
		FindObjectOfType<DialogRating>().ShowDial();
	}
	public void onClickPolity()
	{
		FindObjectOfType<CarLightsInStart>().Front.SetActive(false);
	}

	void LateUpdate()
	{
		if (Input.GetButtonDown("Cancel"))
			Application.Quit();
	}
}

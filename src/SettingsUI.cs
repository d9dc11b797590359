/*
 * Settings panel: the gear toggles the "show" bool of the BtnSettings Animator. The sound and
 * music buttons flip StaticVar.isSound and isMusic between 1 and 0 and swap their sprites to
 * match. Start picks the sprites from the current flags.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingsUI : MonoBehaviour
{
    public Animator BtnSettings;
    public Image BtnSound;
    public Image BtnMusic;

    public Sprite resSoundOn, resSoundOff, resMusicOn, resMusicOff;

    private void Start()
    {
        if (StaticVar.isSound == 1) BtnSound.sprite = resSoundOn;
        else BtnSound.sprite = resSoundOff;

        if (StaticVar.isMusic == 1) BtnMusic.sprite = resMusicOn;
        else BtnMusic.sprite = resMusicOff;
    }
    public void onClickSettings()
    {
        SoundBar.Instance.PlayClick();
        // The Animator is enabled on first click before its bool is read and flipped.
        if(!BtnSettings.enabled)
            BtnSettings.enabled = true;
        if (BtnSettings.GetBool("show"))
            BtnSettings.SetBool("show", false);
        else
            BtnSettings.SetBool("show", true);
    }
    public void onClickSound()
    {
        SoundBar.Instance.PlayClick();
        if(StaticVar.isSound == 1)
        {
            StaticVar.isSound = 0;
            BtnSound.sprite = resSoundOff;
        }
        else
        {
            StaticVar.isSound = 1;
            BtnSound.sprite = resSoundOn;
        }
    }
    public void onClickMusic()
    {
        SoundBar.Instance.PlayClick();
        // Unlike the sound flag, toggling music also stops or starts the SoundBar BG source at
        // once.
        if (StaticVar.isMusic == 1)
        {
            StaticVar.isMusic = 0;
            BtnMusic.sprite = resMusicOff;
            SoundBar.Instance.BG.Stop();
        }
        else
        {
            StaticVar.isMusic = 1;
            BtnMusic.sprite = resMusicOn;
            SoundBar.Instance.BG.Play();
        }
    }
}

using UnityEngine;

/// <summary>
/// The game's sounds, living across scenes: the music and the click and coin effects, which stay
/// silent while the sound is off.
/// </summary>
public class SoundBar : MonoBehaviour
{
    public static SoundBar Instance;
    public AudioSource BG, Click, Coin;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
    public void PlayClick()
    {
        if (StaticVar.isSound == 1) Click.Play();
    }
    public void PlayCoin()
    {
        if (StaticVar.isSound == 1) Coin.Play();
    }
}

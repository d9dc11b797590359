using UnityEngine;

/// <summary>
/// The game's state shared by the scripts. Car 0 is owned from the start; the unlocks and the rating
/// answer that the scripts save are read back when the game starts.
/// </summary>
public static class StaticVar
{
    public static int currentCar;
    // 1 locked, 0 owned, at the same index as priceCar.
    public static int[] closeCar = { 0, PlayerPrefs.GetInt("closeCar1", 1), PlayerPrefs.GetInt("closeCar2", 1) };
    public static int[] priceCar = { 0, 100, 200 };
    public static int score;
    public static int fullGas = 600;
    public static int currentGas = fullGas;
    public static int coinNominal = 5;
    public static int coinNominalAds = 50;
    public static bool isDoubleCoinsInGame;
    public static bool isCarGo;
    public static bool isGame;
    public static int isSound = 1;
    public static int isMusic = 1;
    // The rewarded video's reward: "coin", "coin_double", "add_gas" or "end_game".
    public static string mModeDial = "";
    // 1 while the game may ask for a rating.
    public static int showRating = PlayerPrefs.GetInt("showRating", 1);
}

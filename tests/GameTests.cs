/*
 * Plays scripted command strings through Player.Play and checks the host's printed state by
 * matching exact text lines. Shows splits a run's output into one snapshot per show command, and
 * the tests index those snapshots in order. Tests that depend on saved preferences pass a folder
 * from NewFolder, so a later Play on the same folder sees earlier saves, and Prefs reads the saved
 * keys back. Log lines such as Analytics, Ads and OpenURL are checked on the whole output, or on
 * the text before the first "scene " marker.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Player;

/// <summary>What a player does, played through the host's scenes, one test each, then the branches it rests on.</summary>
public class GameTests
{
    /// <summary>
    /// Moves from the start screen into the game with the first car, whose fuel and position
    /// several tests read.
    /// </summary>
    const string ToGame = "click ButtonStart\nclick ButtonNext\n";

    /// <summary>
    /// Reads the signed fuel value from the Gas text line. If the line is absent the match is
    /// empty, parsing fails, and the test errors instead of comparing a wrong number.
    /// </summary>
    static int Gas(string show) => int.Parse(Regex.Match(show, "Canvas/Gas/text \"(-?\\d+)\"").Groups[1].Value);

    [Fact]
    public void StartScreenSpeaksTheSystemLanguage()
    {
        Assert.Contains("Canvas/ButtonStart/Text \"START\"", Play("show"));
        // The language argument sets the locale the host reads at startup, which switches every
        // label on the start screen.
        string russian = Play("show", language: "ru_RU.UTF-8");
        Assert.Contains("Canvas/ButtonStart/Text \"СТАРТ\"", russian);
        Assert.Contains("Canvas/ButtonMoreGames/Text \"БОЛЬШЕ ИГР\"", russian);
    }

    [Fact]
    public void StartLeadsToTheSelectScreen()
    {
        string output = Play("click ButtonStart\nshow");
        Assert.Contains("[Analytics] BUTTON_START_SCREEN_START", output);
        Assert.StartsWith("SelectScreen", Shows(output)[0]);
        Assert.Contains("Canvas/CarInfo/name/text \"Green Key Car\"", output);
    }

    [Fact]
    public void MoreGamesOpensTheMakersPageLaterAndCountsTowardAds()
    {
        // OpenURL must not appear before the first scene marker but must appear in the first
        // snapshot, so the page opens some time after the click. The second press and the start
        // press bring the count to three.
        string output = Play("click ButtonMoreGames\nshow\nwait 0.3\nclick ButtonMoreGames\nwait 1\nclick ButtonStart\nshow\nwait 1\nshow");
        string[] shows = Shows(output);
        Assert.DoesNotContain("OpenURL", output.Split("scene ")[0]);
        Assert.Contains("OpenURL https://play.google.com/store/apps/dev?id=DEVELOPER_ID", shows[0]);
        // The third count shows the network's interstitial (no cross-promotion ad has loaded), then the scene.
        Assert.StartsWith("StartScreen", shows[1]);
        Assert.Contains("[Ads] video shown", shows[0]);
        Assert.DoesNotContain("headerText", shows[1]);
        Assert.StartsWith("SelectScreen", shows[2]);
    }

    [Fact]
    public void RatingSendsHighMarksToTheStoreAndAsksLowOnesForAComment()
    {
        string folder = NewFolder();
        // Star1 is a low mark, so the dialog stays open and shows the comment box instead of going
        // to the store; sending closes it and stores showRating as 0.
        string[] low = Shows(Play("click ButtonRating\nclick Star1\nshow\nclick ButtonSend\nshow", folder));
        Assert.Contains("Canvas/DialogRating anim[show]", low[0]);
        Assert.Contains("Canvas/DialogRating/DialogText \"We will be glad to receive your comment:\"", low[0]);
        Assert.Contains("Canvas/DialogRating/Comment", low[0]);
        Assert.DoesNotContain("Star0", low[0]);
        Assert.Contains("Canvas/DialogRating anim[]", low[1]);
        Assert.Equal("0", Prefs(folder)["showRating"]);

        // Star4 is reported as five stars in analytics, so star N counts as N+1. A mark this high
        // sends the player to the store page and closes the dialog.
        string high = Play("click ButtonRating\nclick Star4\nshow");
        Assert.Contains("[Analytics] ЭкранОценки КоличествоЗвезд=5", high);
        Assert.Contains("Canvas/DialogRating/Star4 StarOn", high);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.cargame", high);
        Assert.Contains("Canvas/DialogRating anim[]", high);
    }

    [Fact]
    public void RatingCancelNeverAsksAgainAndLaterOnlyCloses()
    {
        // Separate folders keep the cancel run's saved flag out of the later run.
        string cancelled = NewFolder(), later = NewFolder();
        Play("click ButtonRating\nclick ButtonCancel", cancelled);
        Assert.Equal("0", Prefs(cancelled)["showRating"]);
        Assert.Contains("Canvas/DialogRating anim[]", Play("click ButtonRating\nclick ButtonLater\nshow", later));
        // Later closes the dialog but saves nothing, unlike Cancel and Send.
        Assert.False(Prefs(later).ContainsKey("showRating"));
    }

    [Fact]
    public void SettingsTurnSoundAndMusicOff()
    {
        // With sound off, the click inside settings plays no click sound, but music still plays on
        // the next screen; only the music button stops it.
        string[] shows = Shows(Play("click ButtonSettings\nclick ButtonSound\nshow\nclick ButtonStart\nshow\nclick ButtonBack\nclick ButtonMusic\nshow"));
        Assert.Contains("Canvas/Settings anim[show]", shows[0]);
        Assert.Contains("Canvas/Settings/ButtonSound SoundOff", shows[0]);
        Assert.DoesNotContain("[Audio] Click", shows[0]);
        Assert.Contains("Main/Music playing", shows[1]);
        Assert.Contains("Canvas/Settings/ButtonMusic MusicOff", shows[2]);
        Assert.DoesNotContain("Main/Music playing", shows[2]);
    }

    [Fact]
    public void PersonalisedAdsToggleReloadsTheBannerWithTheChoice()
    {
        string folder = NewFolder();
        // The banner first loads with consent true. Unticking the box hides the banner and
        // disables the box until the banner reloads with consent false, about 1.5 s later. The
        // choice is saved under NonPersonKey as 1.
        string output = Play("wait 1\nshow\nclick CheckBox\nshow\nwait 1.5\nshow", folder);
        string[] shows = Shows(output);
        Assert.Contains("[Ads] banner shown (gdpr.consent=true)", output.Split("scene ")[0]);
        Assert.Contains("CheckBox on", shows[0]);
        Assert.Contains("CheckBox off disabled", shows[1]);
        Assert.Contains("[Ads] banner hidden", shows[0]);
        Assert.Contains("[Ads] banner shown (gdpr.consent=false)", shows[1]);
        Assert.Contains("CheckBox off\n", shows[2]);
        Assert.Equal("1", Prefs(folder)[PersonolizedAdsCheck.NonPersonKey]);
    }

    [Fact]
    public void SwipingChoosesACarWithinBounds()
    {
        // Each car sits 10 units further along, so the row moves to -10 × index: car 1 at -10, car
        // 2 at -20. The third left press stops at car 2 and the third right press stops at car 0,
        // which has no price line.
        string[] shows = Shows(Play("click ButtonStart\nswipe left\nwait 1\nshow\nswipe left\nwait 1\nswipe left\nwait 1\nshow\n"
            + "swipe right\nwait 1\nswipe right\nwait 1\nswipe right\nwait 1\nshow"));
        Assert.Contains("Canvas/CarInfo/name/text \"Lamba Toreador\"", shows[0]);
        Assert.Contains("Canvas/CarInfo/price/text \"100\"", shows[0]);
        Assert.Contains("Canvas/Dot1 RGBA(1, 1, 1, 1)", shows[0]);
        Assert.Contains("Cars at (-10, 0, 0)", shows[0]);
        Assert.Matches("Cars/Car1 at \\(10, 0, 0\\) turned", shows[0]);
        Assert.Contains("Canvas/CarInfo/name/text \"GMG Track\"", shows[1]);
        Assert.Contains("Cars at (-20, 0, 0)", shows[1]);
        Assert.Contains("Canvas/CarInfo/name/text \"Green Key Car\"", shows[2]);
        Assert.DoesNotContain("Canvas/CarInfo/price", shows[2]);
        Assert.Contains("Canvas/Dot0 RGBA(1, 1, 1, 1)", shows[2]);
    }

    [Fact]
    public void BuyingACarSpendsThePriceAndTheUnlockOutlivesARestart()
    {
        string folder = NewFolder();
        // One coin video pays 50 (see the rewarded-video test), so two videos give 100. That
        // equals car 1's price, and the score is 0 after buying.
        string bought = Play("click ButtonStart\nwait 1\nclick ButtonCoins\nclick ButtonYes\nwait 2.5\nclick ButtonCoins\nclick ButtonYes\nwait 1.5\n"
            + "swipe left\nwait 1\nclick ButtonNext\nshow", folder);
        Assert.Contains("[Analytics] Контент Машина=1", bought);
        Assert.Contains("Game/UserTarget/Car1", Shows(bought)[0]);
        Assert.Contains("Canvas/Score/text \"0\"", Shows(bought)[0]);
        // The closeCar1 key, saved as 0, marks the car as unlocked. The second run on the same
        // folder therefore shows it without a price.
        Assert.Equal("0", Prefs(folder)["closeCar1"]);

        string again = Play("click ButtonStart\nswipe left\nwait 1\nshow", folder);
        Assert.Contains("Canvas/CarInfo/name/text \"Lamba Toreador\"", again);
        Assert.DoesNotContain("Canvas/CarInfo/price", again);
    }

    [Fact]
    public void ACarIsRefusedWithTooFewCoinsOrTooLittleFuel()
    {
        // A fresh run has too few coins for car 1, so Next stays on the select screen, shows a
        // snackbar and animates the score.
        string poor = Shows(Play("click ButtonStart\nswipe left\nwait 1\nclick ButtonNext\nshow"))[0];
        Assert.StartsWith("SelectScreen", poor);
        Assert.Contains("Canvas/Snackbox anim[show]", poor);
        Assert.Contains("Canvas/Snackbox/Text \"Get more coins to drive this car!\"", poor);
        Assert.Contains("Canvas/Score anim[]", poor);

        // After driving 40, the fuel left is too little to start again, so Next opens the fuel
        // dialog with its refill countdown instead of loading the game.
        string empty = Shows(Play(ToGame + "drive 40\nclick ButtonBack\nclick ButtonNext\nshow"))[0];
        Assert.StartsWith("SelectScreen", empty);
        Assert.Contains("Canvas/DialogAds anim[show]", empty);
        Assert.Contains("text_ads \"Not enough fuel! 06:30 until filling the back.", empty);
    }

    [Fact]
    public void BackAndEscapeReturnAndEscapeQuitsFromTheStart()
    {
        string folder = NewFolder();
        // Escape on the select screen returns to the start screen, and escape there quits. The
        // last show therefore prints nothing, leaving two snapshots, and quitting saves
        // currentTime.
        string[] shows = Shows(Play("click ButtonStart\nkey escape\nshow\nclick ButtonStart\nclick ButtonBack\nshow\nkey escape\nshow", folder));
        Assert.Equal(2, shows.Length);
        Assert.StartsWith("StartScreen", shows[0]);
        Assert.StartsWith("StartScreen", shows[1]);
        Assert.True(Prefs(folder).ContainsKey("currentTime"));
    }

    [Fact]
    public void FuelRefillsOutsideTheGameAndForTimeAwayUpToAFullTank()
    {
        // Fuel refills at about one unit per second while the player is away from the game. The
        // 10-second wait on the select screen therefore allows 10 to 13 units with some slack. The
        // 400-second wait would add more than the gap to 600, so the tank stops at 600.
        string[] shows = Shows(Play(ToGame + "drive 20\nshow\npause\nsleep 3\nresume\nwait 1\nshow\n"
            + "click ButtonBack\nwait 10\nclick ButtonNext\nwait 1.5\nshow\nclick ButtonBack\nwait 400\nclick ButtonNext\nshow"));
        // The host may take its first commands late, so some of the three seconds away may be lost.
        Assert.InRange(Gas(shows[1]) - Gas(shows[0]), 1, 4);
        Assert.InRange(Gas(shows[2]) - Gas(shows[1]), 10, 13);
        Assert.Equal(600, Gas(shows[3]));
    }

    [Fact]
    public void DrivingBurnsFuelUntilTheEndGameDialog()
    {
        // A run starts with 600 fuel. Driving 5 leaves 560 and moves the car to z = 5. Driving 60
        // more empties the tank and opens the end-of-game dialog.
        string[] shows = Shows(Play(ToGame + "show\ndrive 5\nshow\ndrive 60\nshow"));
        Assert.Contains("Game/UserTarget/Car0", shows[0]);
        Assert.Equal(600, Gas(shows[0]));
        Assert.Equal(560, Gas(shows[1]));
        Assert.Matches("Car0 at \\(0, 0, 5", shows[1]);
        Assert.Contains("Canvas/DialogAds anim[show]", shows[2]);
        Assert.Contains("text_ads \"Not enough fuel!", shows[2]);
    }

    [Fact]
    public void CoinsScoreAndCountDoubleAfterTheReward()
    {
        // A coin scores 5. After the 2x reward, a coin scores 10, so 5 + 10 = 15, and the 2x
        // button is removed.
        string[] shows = Shows(Play(ToGame + "hit Coin0\nshow\nwait 1\nclick btn_2x\nwait 1\nclick ButtonYes\nwait 1.5\nhit Coin1\nshow"));
        Assert.Contains("Canvas/Score/text \"5\"", shows[0]);
        Assert.Contains("Canvas/Score/text \"15\"", shows[1]);
        Assert.DoesNotContain("btn_2x", shows[1]);
    }

    [Fact]
    public void RewardedVideosGiveEachModesReward()
    {
        // The coin video adds 50 to the score. Accepting the end-of-fuel video refills the tank to
        // about 280–300. The add-gas video then adds at least 100, up to the 600 cap.
        string output = Play("click ButtonStart\nwait 1\nclick ButtonCoins\nclick ButtonYes\nwait 1.5\nshow\nclick ButtonNext\n"
            + "drive 65\nwait 1\nclick ButtonYes\nwait 2\nshow\ndrive 20\nwait 1\nclick ButtonAddGas\nwait 1\nclick ButtonYes\nwait 2\nshow");
        string[] shows = Shows(output);
        Assert.Contains("[Analytics] AD_REWARDED_coin_FINISH", output);
        Assert.Contains("Canvas/Score/text \"50\"", shows[0]);
        Assert.Contains("Canvas/DialogAds anim[]", shows[1]);
        Assert.InRange(Gas(shows[1]), 280, 300);
        Assert.InRange(Gas(shows[2]), Gas(shows[1]) + 100, 600);
    }

    [Fact]
    public void TheVideoNotLoadedAndNoAnswers()
    {
        // The second coin request comes straight after a video, before the next one loads, so a
        // snackbar says the video is still loading. Each No answer just closes its dialog.
        string[] shows = Shows(Play("click ButtonStart\nwait 1\nclick ButtonCoins\nclick ButtonYes\nwait 1.5\nclick ButtonCoins\nclick ButtonYes\nshow\n"
            + "wait 1\nclick ButtonNo\nshow\nclick ButtonNext\nclick ButtonAddGas\nclick ButtonNo\ndrive 65\nwait 1\nclick ButtonNo\nshow"));
        Assert.Contains("Canvas/Snackbox/Text \"Video is loading, please try again later\"", shows[0]);
        Assert.Contains("Canvas/DialogAds anim[]", shows[1]);
        Assert.StartsWith("SelectScreen", shows[1]);
        Assert.StartsWith("SelectScreen", shows[2]);
    }

    [Fact]
    public void RestartPutsTheCarBack()
    {
        // Restart puts the car back at (0, 1, 0), and the restart icon prints as a bare line.
        string output = Play(ToGame + "drive 2\nclick ButtonRestart\nshow");
        Assert.Contains("[Analytics] КнопкаРестартПозицииМашины", output);
        Assert.Contains("Game/UserTarget/Car0 at (0, 1, 0)", output);
        Assert.Contains("Canvas/ButtonRestart/icon\n", output);
    }

    [Fact]
    public void InstructionsShowOnTheFirstThreeGamesOnly()
    {
        string folder = NewFolder();
        // Four runs share one folder, so the saved game count carries over between them. The
        // tutorial appears on the first three runs only.
        bool[] shown = Enumerable.Range(0, 4).Select(_ => Play(ToGame + "show", folder).Contains("Canvas/Instruction/Text \"Tutorial\"")).ToArray();
        Assert.Equal(new[] { true, true, true, false }, shown);
    }

    [Fact]
    public void StartScreenLightsBlink()
    {
        // NotEqual on the two flags checks only that each light changed state within 0.5 s, not
        // which state it is in.
        string[] shows = Shows(Play("show\nwait 0.5\nshow"));
        Assert.NotEqual(shows[0].Contains("Car/LightL on"), shows[1].Contains("Car/LightL on"));
        Assert.NotEqual(shows[0].Contains("Car/LightR on"), shows[1].Contains("Car/LightR on"));
    }
}

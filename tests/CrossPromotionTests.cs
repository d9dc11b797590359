/*
 * Tests the cross-promotion popup and the start-screen icon end to end. Each test starts an
 * AdServer on port 0, reads back the Port it reports, and hands that address to Play as the proxy,
 * so the game's ad requests go to it. Every request the server sees is written to the test's
 * StringWriter. The assertions check both the snapshots from Shows and that request log.
 */
using System.IO;
using Xunit;
using static Player;

/// <summary>The cross-promotion ad, with the ad server stand-in on this machine as the game's proxy.</summary>
public class CrossPromotionTests
{
    /// <summary>
    /// The two more-games presses and the start press make three counted presses, so the popup
    /// appears before the scene change; the leading wait lets the served ad arrive first.
    /// </summary>
    const string ThirdChange = "wait 1\nclick ButtonMoreGames\nclick ButtonMoreGames\nclick ButtonStart\n";

    [Fact]
    public void ThePopupShowsTheServedAdAndLetsThePendingSceneLoad()
    {
        StringWriter log = new StringWriter();
        // Port 0 leaves the port choice open, so the actual port must be read back from Port
        // before building the proxy address.
        string proxy = "http://127.0.0.1:" + new AdServer(0, "Moto Race", "https://games.example/moto", log).Port;

        // GoBtn opens the ad's URL; the one-second wait then lets the held-back SelectScreen load,
        // which is the second snapshot.
        string[] downloaded = Shows(Play(ThirdChange + "show\nclick GoBtn\nwait 1\nshow", proxy: proxy));
        Assert.StartsWith("StartScreen", downloaded[0]);
        Assert.Contains("NorvaRixAds/Panel/BodyPanel/Header/headerText \"Moto Race\"", downloaded[0]);
        Assert.Contains("NorvaRixAds/Panel/BodyPanel/Image sprite1x1", downloaded[0]);
        Assert.Contains("OpenURL https://games.example/moto", downloaded[0]);
        Assert.StartsWith("SelectScreen", downloaded[1]);
        // The language segment of the path follows the system language: eng for the default run,
        // rus for the ru_RU run below.
        Assert.Contains("[AdServer] GET /api/games/com.example.cargame/eng/", log.ToString());
        Assert.Contains("[AdServer] GET /api/games/com.example.cargame/click/", log.ToString());

        // Closing the popup instead of accepting it must also release the pending scene change.
        // The same log receives this run's requests, so the rus check reads the combined history.
        string[] closed = Shows(Play(ThirdChange + "click closeBtn\nshow", proxy: proxy, language: "ru_RU.UTF-8"));
        Assert.StartsWith("SelectScreen", closed[0]);
        Assert.Contains("[AdServer] GET /api/games/com.example.cargame/rus/", log.ToString());
    }

    [Fact]
    public void TheStartScreenIconOpensTheSameAd()
    {
        StringWriter log = new StringWriter();
        string proxy = "http://127.0.0.1:" + new AdServer(0, "Moto Race", "https://games.example/moto", log).Port;

        // The icon needs the same wait as the popup before it shows the served sprite. After
        // GoBtn, the icon's popup closes without any scene change, so shows[2] is still the start
        // screen.
        string[] shows = Shows(Play("wait 1\nshow\nclick NorvaRixIcon\nshow\nclick GoBtn\nwait 1\nshow", proxy: proxy));
        Assert.Matches("CanvasNorvarix/NorvaRixIcon .*sprite1x1\n", shows[0]);
        Assert.Contains("CanvasNorvarix/NorvaRixIcon/Text", shows[0]);
        Assert.Contains("NorvaRixAds/Panel/BodyPanel/Header/headerText \"Moto Race\"", shows[1]);
        Assert.Contains("OpenURL https://games.example/moto", shows[1]);
        Assert.DoesNotContain("headerText", shows[2]);
        Assert.StartsWith("StartScreen", shows[2]);
        Assert.Contains("[AdServer] GET /api/startscreen/com.example.cargame/click/", log.ToString());
    }
}

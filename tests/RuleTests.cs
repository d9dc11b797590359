/*
 * Three tests check rules that need no scene: the analytics event names that are printed to the
 * console, text lookup in the active language, and the order in which the coroutine runner works,
 * driven by Host.Frame. The first test swaps the process-wide Console.Out and puts it back. The
 * second changes the static Localizator.activeLanguage and sets it back to English.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules that need no scene: analytics event names, texts, the shared coroutine runner.</summary>
public class RuleTests
{
    [Fact]
    public void AnalyticsEventNames()
    {
        // The original writer is kept so the finally block can restore it. Without that, later
        // tests would keep writing into this StringWriter.
        TextWriter console = Console.Out;
        StringWriter events = new StringWriter();
        Console.SetOut(events);
        try
        {
            AnalHelper.SendButtonEvent("MENU", AnalHelper.StandartButton.START);
            AnalHelper.SendButtonEvent("MENU", "PLAY");
            AnalHelper.SendContentEvent("CAR", 2);
            AnalHelper.SendProgressEvent(AnalHelper.StandartProgress.LEVEL, 3);
            AnalHelper.SendProgressEvent("QUEST", 1);
            AnalHelper.SendAdsEvent(AnalHelper.AdsType.BANNER);
            AnalHelper.SendAdsEvent(AnalHelper.AdsType.INTERSTITIAL_ADMOB);
            AnalHelper.SendAdsEvent(AnalHelper.AdsType.INTERSTITIAL_UNITY);
            AnalHelper.SendAdsEvent(AnalHelper.AdsType.REWARDED_UNITY);
            AnalHelper.SendAdsEvent(AnalHelper.AdsType.REWARDED_UNITY, "coin", false);
            AnalHelper.SendAdsEvent(AnalHelper.AdsType.REWARDED_ADMOB, "gas", true);
            AnalHelper.SendAdsEvent(AnalHelper.AdsType.REWARDED_ADMOB, "gas", false);
        }
        finally
        {
            Console.SetOut(console);
        }
        // Twelve calls are expected to give eighteen names, since some calls print two lines, for
        // example INTERSTITIAL_ADMOB gives "AD_INTERSITIAL_ADMOB" and then "AD_INTERSITIAL". The
        // prefix is stripped and empty lines are dropped before comparing.
        Assert.Equal(new[]
        {
            "BUTTON_MENU_START", "BUTTON_MENU_PLAY", "CONTENT_CAR_2", "LEVEL_COMPLETE_3", "QUEST_COMPLETE_1", "AD_BANNER",
            "AD_INTERSITIAL_ADMOB", "AD_INTERSITIAL", "AD_INTERSITIAL_UNITY", "AD_INTERSITIAL",
            "AD_REWARDED__START", "AD_REWARDED_coin_FINISH", "AD_REWARDED_UNITY", "AD_REWARDED",
            "AD_REWARDED_gas_START", "AD_REWARDED_gas_FINISH", "REWARDED_ADMOB", "AD_REWARDED",
        }, events.ToString().Replace("[Analytics] ", "").Split('\n', StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void TextsComeInTheActiveLanguageAndAMissingKeyGivesNone()
    {
        Localizator.activeLanguage = Language.RUSSIAN;
        Assert.Equal("ИГРАТЬ", Localizator.GetTextValue("play"));
        Assert.Equal("PLAY", Localizator.GetTextValueForLanguage("play", Language.ENGLISH));
        // A missing key is expected to give an empty string rather than throw.
        Assert.Equal("", Localizator.GetTextValue("no such key"));
        // The language is set back so that later tests read English texts.
        Localizator.activeLanguage = Language.ENGLISH;
        Assert.Equal("PLAY", Localizator.GetTextValue("play"));
    }

    [Fact]
    public void DoCoroutineRunsTheCoroutineThenItsCallback()
    {
        new GameObject("Main").AddComponent<StaticCoroutineIcon>();
        List<string> steps = new List<string>();
        StaticCoroutineIcon.DoCoroutine(Steps(steps), () => steps.Add("callback"));
        // The coroutine runs at once up to its first yield, before any frame.
        Assert.Equal(new[] { "first" }, steps);
        // After 0.5 s of the 1 s wait, the coroutine has not resumed. The next frame makes 1.1 s,
        // and the extra 0.02 s frame gives the callback a step after the coroutine ends.
        Host.Frame(0.5f);
        Assert.Equal(new[] { "first" }, steps);
        Host.Frame(0.6f);
        Host.Frame(0.02f);
        Assert.Equal(new[] { "first", "second", "callback" }, steps);
    }

    static IEnumerator Steps(List<string> steps)
    {
        steps.Add("first");
        yield return new WaitForSeconds(1);
        steps.Add("second");
    }
}

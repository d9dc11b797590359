/*
 * Turns ad, button, content and progress occurrences into Firebase Analytics events whose names
 * are built from fixed prefixes and the given values. Every method is static and logs straight to
 * FirebaseAnalytics, with no state kept between calls. Interstitial views and finished rewarded
 * ads log both a network-specific event and a shared one, so per-network and overall counts can be
 * read separately.
 */
using Firebase.Analytics;

public class AnalHelper
{
    public enum AdsType
    {
        BANNER,
        INTERSTITIAL_UNITY,
        INTERSTITIAL_ADMOB,
        REWARDED_UNITY,
        REWARDED_ADMOB
    }

    public enum StandartButton
    {
        START,

        MORE_GAMES,

        RATING,

        SHARE,

        INAPP_STORE
    }

    public enum StandartProgress
    {
        TUTOR,

        LEVEL,

        QUEST
    }

    public static void SendAdsEvent(AdsType type)
    {
        // Passes null content and isStart true; for a rewarded type string.Format turns the null
        // into an empty string, giving "AD_REWARDED__START".
        SendAdsEvent(type, null, true);
    }

    /// <summary>
    /// content and isStart are read only by the two rewarded branches; banner and interstitial
    /// ignore them.
    /// </summary>
    public static void SendAdsEvent(AdsType type, string content, bool isStart)
    {
        switch (type)
        {
            case AdsType.BANNER:
                FirebaseAnalytics.LogEvent("AD_BANNER");
                break;
            // The network event is followed by the shared "AD_INTERSITIAL" event, which therefore
            // counts both networks together.
            case AdsType.INTERSTITIAL_ADMOB:
                FirebaseAnalytics.LogEvent("AD_INTERSITIAL_ADMOB");
                FirebaseAnalytics.LogEvent("AD_INTERSITIAL");
                break;
            case AdsType.INTERSTITIAL_UNITY:
                FirebaseAnalytics.LogEvent("AD_INTERSITIAL_UNITY");
                FirebaseAnalytics.LogEvent("AD_INTERSITIAL");
                break;
            case AdsType.REWARDED_UNITY:
                // A start logs only the content-tagged start event; a finish with content "COINS"
                // logs "AD_REWARDED_COINS_FINISH", then "AD_REWARDED_UNITY" and "AD_REWARDED".
                if(isStart)
                {
                    FirebaseAnalytics.LogEvent(string.Format("AD_REWARDED_{0}_START", content));
                }
                else
                {
                    FirebaseAnalytics.LogEvent(string.Format("AD_REWARDED_{0}_FINISH", content));
                    FirebaseAnalytics.LogEvent("AD_REWARDED_UNITY");
                    FirebaseAnalytics.LogEvent("AD_REWARDED");
                }
                break;
            case AdsType.REWARDED_ADMOB:
                if (isStart)
                {
                    FirebaseAnalytics.LogEvent(string.Format("AD_REWARDED_{0}_START", content));
                }
                else
                {
                    FirebaseAnalytics.LogEvent(string.Format("AD_REWARDED_{0}_FINISH", content));
                    FirebaseAnalytics.LogEvent("REWARDED_ADMOB");
                    FirebaseAnalytics.LogEvent("AD_REWARDED");
                }
                break;
        }
    }

    public static void SendButtonEvent(string nameOfScreen, string nameOfButton)
    {
        FirebaseAnalytics.LogEvent(string.Format("BUTTON_{0}_{1}",nameOfScreen, nameOfButton));
    }

    public static void SendButtonEvent(string nameOfScreen, StandartButton nameOfButton)
    {
        // The enum is formatted by its member name, so ("MENU", StandartButton.SHARE) gives
        // "BUTTON_MENU_SHARE".
        FirebaseAnalytics.LogEvent(string.Format("BUTTON_{0}_{1}", nameOfScreen, nameOfButton));
    }

    public static void SendContentEvent(string nameOfContent, int indexOfContent)
    {
        // ("SKIN", 3) gives "CONTENT_SKIN_3".
        FirebaseAnalytics.LogEvent(string.Format("CONTENT_{0}_{1}", nameOfContent, indexOfContent));
    }

    public static void SendProgressEvent(string nameOfProgress, int stepOfProgress)
    {
        // The progress name comes first, so ("WORLD", 5) gives "WORLD_COMPLETE_5".
        FirebaseAnalytics.LogEvent(string.Format("{0}_COMPLETE_{1}", nameOfProgress, stepOfProgress));
    }

    public static void SendProgressEvent(StandartProgress nameOfProgress, int stepOfProgress)
    {
        // StandartProgress.LEVEL with step 12 gives "LEVEL_COMPLETE_12".
        FirebaseAnalytics.LogEvent(string.Format("{0}_COMPLETE_{1}", nameOfProgress, stepOfProgress));
    }
}

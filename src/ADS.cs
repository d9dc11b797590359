using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The ads, living across scenes: a banner, an interstitial on every third screen change (the
/// cross-promotion one first when it has loaded) and the rewarded video behind the ads dialog.
/// Screens change through a LoadSceneAsinc child.
/// </summary>
public class ADS : MonoBehaviour, INorvaRixAdsListener
{
    public static ADS Instance;
    public static int countADS;
    // True while a banner is up.
    public static bool BannerOn;

    public string gameId = "1234567";
    public string bannerId = "banner", interstitialId = "video", rewardedId = "rewardedVideo";
    // The scene that loads when the cross-promotion popup closes.
    string pendingScene;

    void Awake()
    {
        Instance = this;
        // The object is kept across scenes, so its LoadSceneAsinc children survive the load they
        // start.
        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {
        Advertisement.Initialize(gameId);
        NorvaRixAds.Listener = this;
        NorvaRixAds.LoadAd(Application.identifier, this);
        RequestBanner();
        RequestInterstitial();
        Advertisement.Load(rewardedId);
    }
    void Update()
    {
        // BannerOn makes the banner show only once. DestroyBanner clears it so that a loaded
        // banner shows again.
        if (!BannerOn && Advertisement.Banner.isLoaded)
        {
            Advertisement.Banner.Show(bannerId);
            BannerOn = true;
            AnalHelper.SendAdsEvent(AnalHelper.AdsType.BANNER);
        }
    }

    public void Show(string scene)
    {
        // Every forward change is counted, and the third, sixth and ninth try an ad. When none is
        // ready, the scene loads at once and the count still advances.
        countADS++;
        if (countADS % 3 == 0)
        {
            if (NorvaRixAds.IsLoaded)
            {
                // The scene waits for the popup's onClose.
                pendingScene = scene;
                NorvaRixAds.Show();
                return;
            }
            if (Advertisement.IsReady(interstitialId))
            {
                AnalHelper.SendAdsEvent(AnalHelper.AdsType.INTERSTITIAL_UNITY);
                ShowOptions options = new ShowOptions();
                // The scene loads whatever the result, skipped or failed too.
                options.resultCallback = result =>
                {
                    RequestInterstitial();
                    LoadScene(scene);
                };
                Advertisement.Show(interstitialId, options);
                return;
            }
        }
        LoadScene(scene);
    }
    public void ShowBack(string scene)
    {
        LoadScene(scene);
    }
    void LoadScene(string scene)
    {
        GameObject loader = new GameObject("LoadSceneAsinc");
        // The loader is parented here so it outlives the scene it replaces.
        loader.transform.SetParent(transform);
        loader.AddComponent<LoadSceneAsinc>().LoadScene(scene);
    }

    public void ShowVideoAds()
    {
        if (Advertisement.IsReady(rewardedId))
        {
            AnalHelper.SendAdsEvent(AnalHelper.AdsType.REWARDED_UNITY, StaticVar.mModeDial, true);
            ShowOptions options = new ShowOptions();
            options.resultCallback = OnVideoResult;
            Advertisement.Show(rewardedId, options);
        }
        else
        {
            FindObjectOfType<Snackbox>().ShowMessage(Localizator.GetTextValue("connecting_no_load"));
        }
    }
    void OnVideoResult(ShowResult result)
    {
        // The video is reloaded whatever the result, so the next one can be ready.
        Advertisement.Load(rewardedId);
        // Only a finished video gives the reward and closes the dialog.
        if (result != ShowResult.Finished) return;
        AnalHelper.SendAdsEvent(AnalHelper.AdsType.REWARDED_UNITY, StaticVar.mModeDial, false);
        switch (StaticVar.mModeDial)
        {
            case "coin":
                FindObjectOfType<Score>().UpdateScore(StaticVar.coinNominalAds);
                break;
            case "coin_double":
                StaticVar.isDoubleCoinsInGame = true;
                FindObjectOfType<Score>().HideButtonDoubleCoins();
                break;
            case "add_gas":
                AddHalfTank();
                break;
            case "end_game":
                AddHalfTank();
                FindObjectOfType<Gas>().UseGas();
                break;
        }
        FindObjectOfType<DialogAds>().CloseDial();
    }
    void AddHalfTank()
    {
        // Half a tank is added, capped at full: with a full tank of 100, current 70 gives 100 and
        // current 20 gives 70.
        StaticVar.currentGas = System.Math.Min(StaticVar.currentGas + StaticVar.fullGas / 2, StaticVar.fullGas);
    }

    /// <summary>
    /// The personalised-ads choice ("0" personalised) goes to the network with every request.
    /// </summary>
    public void RequestBanner()
    {
        SetConsent();
        Advertisement.Banner.Load(bannerId);
    }
    public void RequestInterstitial()
    {
        SetConsent();
        Advertisement.Load(interstitialId);
    }
    void SetConsent()
    {
        MetaData gdpr = new MetaData("gdpr");
        // A missing key counts as "0", so consent is true unless some other value was stored.
        gdpr.Set("consent", PlayerPrefs.GetString(PersonolizedAdsCheck.NonPersonKey, "0").Equals("0") ? "true" : "false");
        Advertisement.SetMetaData(gdpr);
    }
    public void DestroyBanner()
    {
        Advertisement.Banner.Hide(true);
        BannerOn = false;
    }

    public void onLoad()
    {
    }
    public void onFail()
    {
    }
    public void onClose()
    {
        // A close not preceded by Show loads nothing. Clearing the field stops a second close from
        // loading the scene again.
        if (pendingScene == null) return;
        LoadScene(pendingScene);
        pendingScene = null;
    }
}

/// <summary>
/// Told by NorvaRixAds when the cross-promotion ad has loaded or failed, and when its popup closes.
/// </summary>
public interface INorvaRixAdsListener
{
    void onLoad();
    void onFail();
    void onClose();
}

/*
 * Fetches an ad in two network steps and shows it as a canvas prefab. _LoadAd requests the ad
 * record for a key, in Russian or English depending on the system language, and copies caption,
 * image and url into NorvaRixAd. LoadImage then downloads the picture into a sprite. Only after
 * that does isLoaded become true and the listener receive onLoad; a failed request at either step
 * sets isLoaded false and calls onFail. Show instantiates the canvas, loading the prefab from
 * Resources if Start has not yet done so.
 */
using UnityEngine;
using System.Collections;

public class NorvaRixAds : MonoBehaviour
{
	private static GameObject prefab;
	private static bool isLoaded;
	public static bool IsLoaded{
		get {
			return isLoaded;
		}
	}
	private static INorvaRixAdsListener listener;
	public static INorvaRixAdsListener Listener{
		get {
			return listener;
		}
		set {
			listener = value;
		}
	}

	void Start ()
	{
		prefab = Resources.Load("NorvaRixAdsPrefabs/NorvaRixAdsCanvas") as GameObject;
	}

	public static void LoadAd(string key, MonoBehaviour context)
	{
		// The coroutine runs on the context's GameObject, so the load stops if that object is
		// destroyed or deactivated.
		context.StartCoroutine(_LoadAd(key, context));
	}

	public static void Show()
	{
        if (prefab == null)
        {
            prefab = Resources.Load("NorvaRixAdsPrefabs/NorvaRixAdsCanvas") as GameObject;
        }
        Instantiate(prefab);
	}

    public static IEnumerator _LoadAd(string key, MonoBehaviour ctx)
    {
        string loc = Application.systemLanguage == SystemLanguage.Russian ? "/rus/" : "/eng/";
        string url = "http://www.ads.example/api/games/" + key + loc;
        
        WWW www = new WWW(url);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.text);
            SimpleJSON.JSONNode json = SimpleJSON.JSON.Parse(www.text);
            try
            {
                NorvaRixAd.Name = json["caption"];
                NorvaRixAd.ImageURL = json["image"];
                NorvaRixAd.GameURL = json["url"];
                NorvaRixAd.Key = key;
                // The image download is chained on the same context, and isLoaded keeps its
                // previous value until that download ends.
                ctx.StartCoroutine(LoadImage());
            }
            catch (System.NullReferenceException ex)
            {
                Debug.Log(ex);
                isLoaded = false;
                if (listener != null)
                    listener.onFail();
            }
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
            isLoaded = false;
            if (listener != null)
                listener.onFail();
        }
    }

    private static IEnumerator LoadImage()
    {        
        string url = NorvaRixAd.ImageURL;
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.text);
            // The rectangle covers the whole texture, and pivot (0, 0) is its bottom-left corner.
            NorvaRixAd.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));
            isLoaded = true;
            if (listener != null)
                listener.onLoad();
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
            isLoaded = false;
            if (listener != null)
                listener.onFail();
        }
    }
}

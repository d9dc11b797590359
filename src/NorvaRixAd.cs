/*
 * Holds the state of the one currently loaded ad: its key, caption, image and game URLs, and its
 * sprite. NorvaRixAds writes these values and NorvaRixAdsScheduler reads them into the ad window.
 */
using UnityEngine;

public static class NorvaRixAd
{
	private static string key, name, imageURL, gameURL;
	public static string Key{
		get {
			return key;
		}
		set {
			key = value;
		}
	}
	public static string Name{
		get {
			return name;
		}
		set {
			name = value;
		}
	}
	public static string ImageURL{
		get {
			return imageURL;
		}
		set {
			imageURL = value;
		}
	}
	public static string GameURL{
		get {
			return gameURL;
		}
		set {
			gameURL = value;
		}
	}

	private static Sprite _sprite;
	public static Sprite sprite{
		get {
			return _sprite;
		}
		set {
			_sprite = value;
		}
	}
}

using UnityEngine;

// The store's items. No billing service is here, so nothing is bought: what is unlocked stays as saved.
public class StoreItemsManagerScript
{
	// the free perfect snatches left, one spent a snatch
	public static int perfectSnatchAvailableCount {
		get { return PlayerPrefs.GetInt ("perfectSnatchAvailableCount", 3); }
		set {
			PlayerPrefs.SetInt ("perfectSnatchAvailableCount", value);
			PlayerPrefs.Save ();
		}
	}

	public static bool isPerfectSnatchUnlocked ()
	{
		return PlayerPrefs.GetInt ("perfectSnatchUnlocked", 0) == 1;
	}

	public static bool isUnlimitedEnergyUnlocked ()
	{
		return PlayerPrefs.GetInt ("unlimitedEnergyUnlocked", 0) == 1;
	}

	public static void unlockUnlimitedEnergy ()
	{
		PlayerPrefs.SetInt ("unlimitedEnergyUnlocked", 1);
		PlayerPrefs.Save ();
	}

	public static bool shouldDisplayAds ()
	{
		return PlayerPrefs.GetInt ("adsRemoved", 0) == 0;
	}

	public static void turnOffAds ()
	{
		PlayerPrefs.SetInt ("adsRemoved", 1);
		PlayerPrefs.Save ();
	}
}

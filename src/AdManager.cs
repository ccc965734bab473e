/*
 * Shows an interstitial unless at least one no_ads is owned; instance looks up an active
 * AdManager, and looks again once that one is destroyed.
 */
using UnityEngine;
using ChartboostSDK;

public class AdManager : MonoBehaviour
{
	static AdManager _instance;
	public static AdManager instance
	{
		get
		{
			if(_instance == null){
				_instance = FindObjectOfType<AdManager>() ;
			}
			return _instance ;
		}
	}

	// Buying "no_ads" removes the ads.
	public void showInterstialAd()
	{
		if (Soomla.Store.StoreInventory.GetItemBalance ("no_ads") < 1) {
			Chartboost.showInterstitial (CBLocation.Default);
		}
	}
}

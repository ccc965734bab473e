// Plain stand-in for the Chartboost ad SDK (not the SDK): no ad is fetched or shown; an interstitial is only logged.
using UnityEngine;

namespace ChartboostSDK
{
public class CBLocation
{
	public static readonly CBLocation Default = new CBLocation ("Default");
	readonly string name;

	CBLocation (string name)
	{
		this.name = name;
	}

	public override string ToString () => name;
}

public static class Chartboost
{
	public static void showInterstitial (CBLocation location)
	{
		Debug.Log ("Chartboost: interstitial shown at " + location);
	}
}
}

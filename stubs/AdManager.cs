// Stand-in for the ad service: shows no ad, it only writes to the log what it would do.
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public void StartInterstitialAd()
	{
		Debug.Log("Interstitial ad shown");
	}

	public void HideInterstitialAd()
	{
		Debug.Log("Interstitial ad hidden");
	}
}

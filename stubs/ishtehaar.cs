// Stand-in for the ad service (not rebuilt): the script of the object tagged "ishtehaar". It answers
// the messages that menu and controller send by saying what was asked, and shows no ad.
using UnityEngine;

public class ishtehaar : MonoBehaviour
{
	static void Asked(string what) => Debug.Log("ads: " + what + " asked");

	public void showAdmobBanner() => Asked("show banner");
	public void HideAdmobbanner() => Asked("hide banner");
	public void showNativeAd() => Asked("show native ad");
	public void hideNativeAd() => Asked("hide native ad");
	public void AdmobInterstital() => Asked("interstitial");
	public void InterstitialAD() => Asked("interstitial");
}

// Stand-ins for the game's outside services, each a MonoBehaviour that a scene puts on the
// object the scripts look up. There is never an ad, a purchase or an offer: each call says so.
using UnityEngine;

// On "MyAds": the ad service.
public class AdsStandIn : MonoBehaviour
{
	public void ShowInterstitialOnGameOver() => print("Ads stand-in: no interstitial ad (asked on game over or pause)");
	public void ShowRewardedVideo() => print("Ads stand-in: no rewarded video");
	public void resumeTheGame() => print("Ads stand-in: resumeTheGame, no ad was shown");
}

// On "IAP_UNITY": the store's billing. It always answers unpaid; nothing is granted.
public class BillingStandIn : MonoBehaviour
{
	public void BuyProductID(string productId) => print("Billing stand-in: " + productId + " not bought (unpaid)");
}

// On "Managers_UI": the offers wall.
public class OffersStandIn : MonoBehaviour
{
	public void showTapJoyOffers() => print("Offers stand-in: no offers");
}

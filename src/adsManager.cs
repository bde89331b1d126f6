/*
 * Shows AdMob banners and interstitials, loading a top banner in Awake, and sends about half of
 * full-screen requests to the Unity Ads path in OnlineServices instead.
 */
using UnityEngine;

public class adsManager : MonoBehaviour {
	
	private GUIs guiScr;

	private string adMobID = "ca-app-pub-0000000000000000/0000000000";
	
	private void Awake() 
	{
		if (Screen.width > 459) {
			AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.BannerAdType_SmartBanner,  AdmobAd.AdLayout.AdLayout_Top, true);
		} else {
			AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.BannerAdType_Banner,  AdmobAd.AdLayout.AdLayout_Top, true);
		}
		
		
	}

	void Start() {
		guiScr = GetComponent<GUIs>();
	}

	
	public void CreateBanner() {
		AdmobAd.Instance().ShowBannerAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
	
	
	
	public void ShowBanner () {
		// Random.value lies in 0 to 1, so about half the calls refresh the banner before showing
		// it.
		if (Random.value > 0.5f) {
			AdmobAd.Instance().RefreshBannerAd();
		}
		AdmobAd.Instance().ShowBannerAd();
	
	}
	
	public void LoadFullScreen() {
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
	
	public void ShowFullScreen() {
		if (Random.value < 0.5f) {
			AdmobAd.Instance().ShowInterstitialAd();
			
		}
		else {
			// This needs an OnlineServices object that has already run Awake, since Instance is
			// read here.
			OnlineServices.Instance.ShowADS();
		}
	}
		
	public void HideBanner() 
	{
		AdmobAd.Instance().HideBannerAd();
	}
	
}

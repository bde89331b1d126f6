/*
 * Wraps the game's ad and Google Play Games calls in one component, reached through the static
 * Instance set in Awake. Banner and interstitial requests go to AdmobAd, and ShowADS and ShowAd
 * use Unity Ads. InitGooglePlay activates the Play Games platform, then a coroutine waits for the
 * end of the frame before Autentyfication signs the player in and reports success to the GUIs
 * component fetched in Start. Scores and achievements go through Social, chosen by index into the
 * leaderBoards and GooglePlayArchivments arrays.
 */
using UnityEngine;
using System;
using System.Collections;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;



public class OnlineServices : MonoBehaviour {

	
	private static OnlineServices myInstance;
	public string[] leaderBoards = new string[] {"LEADERBOARD_ID_1","LEADERBOARD_ID_2",  "LEADERBOARD_ID_3" };
	
	[NonSerialized]
	
	public string[] GooglePlayArchivments = new string[] {"ACHIEVEMENT_ID_1", "ACHIEVEMENT_ID_2", "ACHIEVEMENT_ID_3", "ACHIEVEMENT_ID_4", "ACHIEVEMENT_ID_5", "ACHIEVEMENT_ID_6", "ACHIEVEMENT_ID_7", "ACHIEVEMENT_ID_8", "ACHIEVEMENT_ID_9", "ACHIEVEMENT_ID_10"};
	
	GUIs guiScr;
	
	public string gameID = "YOUR_GAME_ID";
	
	public string defaultZoneID = "defaultVideoAndPictureZone";
	
	public bool disableTestMode;
	
	public bool showInfoLogs;
	
	public bool showDebugLogs;
	public bool showWarningLogs = true;
	
	public bool showErrorLogs = true;
	
	
	
	private bool adsIsShow;
	
	static Action<bool> ir;
	static Action<bool> it;
	
	public static OnlineServices Instance {
		
		// Holds the component whose Awake ran last, and is null before any Awake has run.
		get{ return myInstance; }

	}

	

	private void Awake() 
	{
		myInstance = this;		
	}
	
	
	
	
	
	void Start(){
		guiScr = GetComponent<GUIs>();
	
	}
	
	
	
	public void CreateBanner() {
		// Screens wider than 480 pixels get a smart banner and narrower ones a standard banner,
		// both at the top.
		if (Screen.width > 480) {
			AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.BannerAdType_SmartBanner,  AdmobAd.AdLayout.AdLayout_Top, true);
		} else {
			AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.BannerAdType_Banner,  AdmobAd.AdLayout.AdLayout_Top, true);
		}
		
	}
	
	
	public void LoadFullScreen() {
		AdmobAd.Instance().LoadInterstitialAd(true); 
	}
	
	public void ShowFullScreen() {
       
		AdmobAd.Instance().ShowInterstitialAd(); 
	}
	
	
	
	
	public void ShowBanner() {
		AdmobAd.Instance().ShowBannerAd();
	}
	
	public void HideBanner() {
		AdmobAd.Instance().HideBannerAd();
	}
	
	public void ShowADS() 
	{
		ShowAd(defaultZoneID);
	}

	
	public void ShowAd(string zone = null)
	{
		// When no Unity Ads ad is ready the call does nothing, and nothing is queued for later.
		if (Advertisement.IsReady())
			Advertisement.Show();
		
	}
	
	
	
	public void InitGooglePlay() {
		
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
			.Build();
		
		PlayGamesPlatform.DebugLogEnabled = true;
		
		
		PlayGamesPlatform.InitializeInstance(config);
		
		PlayGamesPlatform.Activate();
			
		StartCoroutine(AutentyficationGPG());
		
	}
	
	IEnumerator AutentyficationGPG () {
		yield return new WaitForEndOfFrame();
		
		Autentyfication();
		
	}
	
	
	
	public void Autentyfication () {
		if (!Social.localUser.authenticated)
		{
			// Sign-in runs only when the user is not yet authenticated and the stored
			// OnlineHighScores preference is 1, which defaults to 0.
			if (PlayerPrefs.GetInt("OnlineHighScores", 0) == 1) {
				// authenticate user:
				Social.localUser.Authenticate((bool success) => {
					if (success) {
						Debug.Log ("LoginSuccess");
						guiScr.LoginSuccess();
					}
				    else {
						Debug.Log ("LoginFailed");
					}
				});
			}
			
		}
		
	}
	
	
	IEnumerator LoginUser () {
		
        while (Social.localUser.authenticated == false)
         { // Wait until localUser is authenticated
            Debug.Log ("Wait");
         	yield return null;
         }
		
	}
	
	
	public void UnlockArchivment (int index) {
		
		
		// A progress of 100 unlocks the achievement outright, and index must be 0 to 9 or the
		// array lookup throws.
		Social.ReportProgress(GooglePlayArchivments[index],100.0f, (bool success) => {
});
		
	}
	

	
	public void  PostScore(int score, int diffIndex) 
	{
		// diffIndex selects one of the three leaderboard IDs, so it must be 0 to 2.
		Social.ReportScore (score, leaderBoards[diffIndex], (bool success) => {
			if (success) {
				Debug.Log ("LoginSuccess");
			}
			else {
				Debug.Log ("LoginFailed");
			}
		});
		
	}



	public void ShowLeaderboardUI(int diffIndex)
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderBoards[diffIndex]);
	}

	public void SignOutExitGame () {
		PlayGamesPlatform.Instance.SignOut();
	}
	
	public bool isAuthenticated() {
		if (Social.localUser.authenticated == true) {
			
			return true;
		}
		return false;
	}
}

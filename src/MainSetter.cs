using UnityEngine;

/// <summary>
/// This class will set the destroy on load env and inicialize Chartboost, RevMob, AppLovin, Flurry and the store billing
/// </summary>
public class MainSetter : MonoBehaviour {

	#region Object Fields and Properties

	private static readonly System.Collections.Generic.Dictionary<string, string> revMobAppIds =
		new System.Collections.Generic.Dictionary<string, string> {
		{ "Android", "YOUR_REVMOB_ANDROID_APP_ID" },
		{ "IOS", "YOUR_REVMOB_IOS_APP_ID" }
	};

	#endregion

	#region Methods

	private void Start()
	{
		Application.targetFrameRate=60;

		DontDestroyOnLoad(this);
        Statics.SetStore(AndroidStore.Google);
        Statics.GetAdsStatus();

		Statics.revmob = RevMob.Start(MainSetter.revMobAppIds, this.gameObject.name);// Start the RevMob SDK

		if(Statics.hasFB()) Statics.FBWasAuthorized=true; //Mark this because we are setup the authorization update, so we can access Facebook functions
		FacebookManager.sessionOpenedEvent += Statics.FBsessionOpened;
		FacebookManager.loginFailedEvent += Statics.FBLoginFailed;
		FacebookManager.reauthorizationSucceededEvent += Statics.FBreauthorizationSucceeded;
		FacebookManager.reauthorizationFailedEvent += Statics.FBreauthorizationFailed;
		string appId="";
		string appSignature="";
		AppLovin.InitializeSdk();

#region "AdsAndIAPIDs"
		
		appId="YOUR_CHARTBOOST_APP_ID"; appSignature="YOUR_CHARTBOOST_APP_SIGNATURE";

        GoogleIAB.init(Statics.GoogleIAPLic);

#endregion
		ChartboostAndroid.init(appId,appSignature,true);
		ChartboostAndroid.cacheMoreApps();
        ChartboostAndroid.cacheInterstitial(null);

        FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY",false,false,false);
		
#region "Start Gamemanager"

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
#endregion
		Statics.GetMusicVolume();
		Statics.GetFXVolume();
		
		if(Statics.hasAds) {
			Statics.ShowInterstitial();
		}
	}
	#endregion
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// This manager will take care of the menu hold up, counter and menu items.
/// Different from the LevelManager, this will be seen all the time during the game.
/// </summary>

public class GameManager : MonoBehaviour {

	public GameObject adsButton;
	public UILabel totalGems;
	
	public NGUIFading fading; //this will make the beginning and end of the game fade in/out
	
	public UISprite volumeImage;

	public TweenPosition[] pauseScreen;	
	public TweenPosition[] gameOverScreen;
	public TweenPosition[] countDownScreen;
	public TweenPosition[] shopNowScreen;
	public TweenPosition[] prePlayScreen;
	public GameObject priceNight,priceRain,priceSwat, priceLambo;
	
	public UISprite lameTick;
	public UISprite swatTick;
	public UISprite lamboTick;
	public UISprite dayTick;
	public UISprite nightTick;
	public UISprite rainTick;
	
	public UILabel countDownLabel;
	public Light sun;
	public ParticleSystem rainSystem;

	public Road road;
	public Renderer roadRenderer;
	public Material dayRoadMat, rainRoadMat, nightRoadMat;
	
	bool doCountDown=false;
	float countDown = 10f;
	bool timerSuspended = false;
	bool fromPreplay = false;
	
	//Called by menu button back to time when returning from shopnow screen
	void BackToTimer() {
		timerSuspended = false;
		if(!fromPreplay) ShowCountDown();
		else ShowPrePlay();
	}
	
	void ShowShop() {
		TweenMenuScreen(ref pauseScreen,false);
		TweenMenuScreen(ref gameOverScreen,false);
		TweenMenuScreen(ref countDownScreen,false);
		TweenMenuScreen(ref shopNowScreen,true);
		TweenMenuScreen(ref prePlayScreen,false);
	}
	
	void ShowPrePlay() {
		TweenMenuScreen(ref pauseScreen,false);
		TweenMenuScreen(ref gameOverScreen,false);
		TweenMenuScreen(ref countDownScreen,false);
		TweenMenuScreen(ref shopNowScreen,false);
		TweenMenuScreen(ref prePlayScreen,true);
	}
	
	void ShowPause() {
		TweenMenuScreen(ref pauseScreen,true);
		TweenMenuScreen(ref gameOverScreen,false);
		TweenMenuScreen(ref countDownScreen,false);
		TweenMenuScreen(ref shopNowScreen,false);
		TweenMenuScreen(ref prePlayScreen,false);
	}
	
	void ShowGameOver() {
        AudioController.Play("gameOver");
		TweenMenuScreen(ref pauseScreen,false);
		TweenMenuScreen(ref gameOverScreen,true);
		TweenMenuScreen(ref countDownScreen,false);
		TweenMenuScreen(ref shopNowScreen,false);
		TweenMenuScreen(ref prePlayScreen,false);
	}
	
	void ShowCountDown() {
		TweenMenuScreen(ref pauseScreen,false);
		TweenMenuScreen(ref gameOverScreen,false);
		TweenMenuScreen(ref countDownScreen,true);
		TweenMenuScreen(ref shopNowScreen,false);
		TweenMenuScreen(ref prePlayScreen,false);
	}
	
	void BuyFromPrePlay() {
			fromPreplay = true;
			ShowShop();
		}
	
	void BuyMoreGems() {
		fromPreplay = false;
		timerSuspended = true;
		ShowShop();
	}
	
	void SetPrePlayChoices() {
		StartCoroutine(_SetPrePlayChoices());
	}
	
	IEnumerator _SetPrePlayChoices() {
		yield return new WaitForSeconds(0.25f); //let the objects call their Start functions
		
		totalGems.text=Statics.GetGems().ToString();
		
		Statics.currentRoad = RoadType.Day;
		Statics.currentPlayer = PlayerType.Lame;
		
		lameTick.spriteName = "TickMark";
		dayTick.spriteName = "TickMark";
		if(Statics.hasSwat()) {
			swatTick.spriteName = "BLANK";
			priceSwat.SetActive(false);
		} else {
			swatTick.spriteName="Lock";
			priceSwat.SetActive(true);
		}
		if(Statics.hasLambo()) {
			lamboTick.spriteName = "BLANK";
			priceLambo.SetActive(false);
		} else {
			lamboTick.spriteName="Lock";
			priceLambo.SetActive(true);
		}
		if(Statics.hasNight()) {
			nightTick.spriteName = "BLANK";
			priceNight.SetActive(false);
		} else {
			nightTick.spriteName="Lock";
			priceNight.SetActive(true);
		}
		if(Statics.hasRain()) {
			rainTick.spriteName = "BLANK";
			priceRain.SetActive(false);
		} else {
			rainTick.spriteName="Lock";
			priceRain.SetActive(true);
		}
	}
			
		
	
	void Awake() {
		EtceteraAndroid.hideProgressDialog();
	}
	
	void SetRoad() {
		switch(Statics.currentRoad) {
			case RoadType.Day:
				sun.intensity = 1;
				rainSystem.Stop();
				if(roadRenderer.material.mainTexture.name != dayRoadMat.mainTexture.name)
						roadRenderer.material = new Material(dayRoadMat);
				road.hasIllum = false;
				road.hasNormal = true;
				road.speedRoll = 2f;
				break;
			case RoadType.Night:
				sun.intensity = 0.2f;
				road.hasIllum = true;
				road.hasNormal = true;
				rainSystem.Stop();
				if(roadRenderer.material.mainTexture.name != nightRoadMat.mainTexture.name)
						roadRenderer.material = new Material(nightRoadMat);
				road.speedRoll = 3f;
				break;
			case RoadType.Rain:
				sun.intensity = 0.8f;
				road.hasIllum = false;
				road.hasNormal = true;
				rainSystem.Play();
				if(roadRenderer.material.mainTexture.name != rainRoadMat.mainTexture.name)
						roadRenderer.material = new Material(rainRoadMat);
				road.speedRoll = 4f;
				break;
		}
	}
	
	// Use this for initialization
	void Start () {
		SetPrePlayChoices();
		SetRoad();
		Statics.GetAdsStatus();
		if(!Statics.hasAds || Statics.IsPaidApp)adsButton.SetActive(false);
        else adsButton.SetActive(true);
		AudioController.PlayMusic("game");
		
		if(Statics.hasFB()) {
			Statics.FBWaitForAnswer=true;
		}
	}
	
	void OnEnable() {
		EtceteraAndroidManager.alertButtonClickedEvent+=EtceteraAndroidManager_alertButtonClickedEvent;

        if (Statics.isAmazon) { }
        else if (Statics.currentAndroidStore == AndroidStore.Google) {
            GoogleIABManager.billingNotSupportedEvent += HandleGoogleIABManagerbillingNotSupportedEvent;
            GoogleIABManager.purchaseSucceededEvent += HandleGoogleIABManagerpurchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent += HandleGoogleIABManagerpurchaseFailedEvent;
        }
	}
	
	void OnDisable() {
		EtceteraAndroidManager.alertButtonClickedEvent-=EtceteraAndroidManager_alertButtonClickedEvent;

        if (Statics.isAmazon) { }
        else if (Statics.currentAndroidStore == AndroidStore.Google) {
            GoogleIABManager.billingNotSupportedEvent -= HandleGoogleIABManagerbillingNotSupportedEvent;
            GoogleIABManager.purchaseSucceededEvent -= HandleGoogleIABManagerpurchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent -= HandleGoogleIABManagerpurchaseFailedEvent;
        }
	}
	
	void  Restore() {
	}
	
	#if UNITY_ANDROID
	void onNewGameData() {
	}
	
	void onGameUploadSuccess() {
	}
	
	void onConflictDeferral() {
		
	}
	
	void onAlreadySynchronized() {
		
	}
	
	void HandleGoogleIABManagerpurchaseFailedEvent (string obj) {
		EtceteraAndroid.showAlert("Purchase Error","Error purchusing item. " + obj,"OK");
	}

	void HandleGoogleIABManagerpurchaseSucceededEvent(GooglePurchase obj) {		
		ApplyPurchase(obj.productId);
	}
	
	void HandleGoogleIABManagerbillingNotSupportedEvent(string obj) {
		EtceteraAndroid.showAlert("Purchase Error","Purchusing Not Supported. " + obj,"OK");
	}	
	
	#endif
	
	void  ApplyPurchase(string SKU) {
		int gems = Statics.GetGems();
		switch(SKU) {
		case "1000_gems":
			Statics.SetGems(gems+1000);
			
			if(Statics.currentAndroidStore == AndroidStore.Google) GoogleIAB.consumeProduct(SKU);			
			EtceteraAndroid.showAlert("Success","1,000 gems added to your stash!","OK");
			break;
		case "5000_gems":
			Statics.SetGems(gems+5000);
			
			if(Statics.currentAndroidStore == AndroidStore.Google) GoogleIAB.consumeProduct(SKU);
			EtceteraAndroid.showAlert("Success","5,000 gems added to your stash!","OK");
			break;
		case "10000_gems":
			Statics.SetGems(gems+10000);
			
			if(Statics.currentAndroidStore == AndroidStore.Google) GoogleIAB.consumeProduct(SKU);
			EtceteraAndroid.showAlert("Success","10,000 gems added to your stash!","OK");
			break;
		case "50000_gems":
			Statics.SetGems(gems+50000);
			
			if(Statics.currentAndroidStore == AndroidStore.Google) GoogleIAB.consumeProduct(SKU);
			EtceteraAndroid.showAlert("Success","50,000 gems added to your stash!","OK");
			break;
		case "doublegems":
			Statics.nowHasDoubleGems();
			EtceteraAndroid.showAlert("Success","From now on the gems collected in the game will have double value!","OK");
			break;
		case "removeads":
			Statics.SetNoAds();
			EtceteraAndroid.showAlert("Success","No more ads!","OK");
			Statics.DestroyBanner();
			break;
		case "unlockads":
			Statics.nowHasSwat();
			Statics.nowHasLambo();
			Statics.nowHasNight();
			Statics.nowHasRain();
			EtceteraAndroid.showAlert("Success","All roads and cars unlocked!","OK");
			break;
		}
		SetPrePlayChoices();
	}
	

	
	void  Buy1000() {

        if (Statics.isAmazon) {} else
		    GoogleIAB.purchaseProduct(Statics.productsCodes[0]);
	}
	
	void  Buy5000() {
        if (Statics.isAmazon) { } else
		    GoogleIAB.purchaseProduct(Statics.productsCodes[1]);
	}
	
	void  Buy10000() {

        if (Statics.isAmazon) { } else
		    GoogleIAB.purchaseProduct(Statics.productsCodes[2]);
	}
	
	void  Buy50000() {
        if (Statics.isAmazon) { } else
		    GoogleIAB.purchaseProduct(Statics.productsCodes[3]);

	}
	
	void  BuyX2() {
        if (Statics.isAmazon) { } else
		    GoogleIAB.purchaseProduct(Statics.productsCodes[4]);
	}
	
	void  BuyNoAds() {
        if (Statics.isAmazon) { } else
		    GoogleIAB.purchaseProduct(Statics.productsCodes[5]);

	}
	
	void  BuyAll() {
        if (Statics.isAmazon) { }
        else if (!Statics.IsPaidApp || Statics.hasAds) {
            GoogleIAB.purchaseProduct(Statics.productsCodes[6]);
        }
        else
        {
            GoogleIAB.purchaseProduct(Statics.productsCodes[5]);
        }

	}
	
	void FBBrag() {
		StartCoroutine(_FBBrag());
	}
	
	IEnumerator _FBBrag() {
		
		if(!Statics.FBReadOK) {
			Statics.FBWaitForAnswer=true;
			FacebookAndroid.loginWithReadPermissions(Statics.FBReadPerms.Split(','));
			while(Statics.FBWaitForAnswer) {
				yield return new WaitForEndOfFrame();	
			}
			if(!Statics.FBReadOK) {
				EtceteraAndroid.showAlert("Facebook Error","Brag request failed. Check your connection. " + Statics.FBLastAnswer,"OK");	
			} else {
				// if success get out this and brag, probably publishing permission has been granted
				StartCoroutine(_FBBrag());
				yield break;
			}
		}
		if(!Statics.FBWriteOK) {
			Statics.FBWaitForAnswer=true;
			FacebookAndroid.reauthorizeWithPublishPermissions(Statics.FBWritePerms.Split(','));
			while(Statics.FBWaitForAnswer) {
				yield return new WaitForEndOfFrame();	
			}
			if(!Statics.FBWriteOK) {
				EtceteraAndroid.showAlert("Facebook Error","Brag request failed. Cannot get publishing permission. Retry. " + Statics.FBLastAnswer,"OK");	
			}
		}
	}
	
	void BragPostAction(string s, object o) {
		EtceteraAndroid.showAlert("Facebook","Brag request posted!","OK");	
	}
	
	void More() {
		Statics.ShowMoreApps();
	}
	
	void  MoreInGame() { //only shown when paused
		if(LevelManager.Instance.levelstate != LevelManager.LevelStates.GAME) return;
		PauseNow();
		Statics.ShowMoreApps();
	}
	
	void PauseNow() {
		if(LevelManager.Instance.levelstate != LevelManager.LevelStates.GAME) return;
		ShowPause();
		Time.timeScale=0;
	}
	
	void PauseOff() {
		Time.timeScale=1;
		TweenMenuScreen(ref pauseScreen,false);
	}
	
	void  Volume() {
		if(AudioController.GetGlobalVolume() == 1) {
			AudioController.SetGlobalVolume(0);
			volumeImage.spriteName = "MuteButtonOn";
		} else {
			AudioController.SetGlobalVolume(1);
			volumeImage.spriteName = "MuteButtonOff";
		}
	}
	
	void YES_C(){
		//spend 250 gems to play again		
		int gems=Statics.GetGems();
        if (gems >= 250)
        {
            gems -= 250;
			Statics.SetGems(gems);
			Statics.resuming = true;
			doCountDown=false;
			TweenMenuScreen(ref countDownScreen,false);
			LevelManager.Instance.Start();
		} else {
			EtceteraAndroid.showAlert("Not enough Gems","You need more gems to continue!","OK");	
		}
	}
	
	void NO_C() {
		doCountDown = false;
		ShowGameOver();
	}
	
	void SetLame() {
		Statics.currentPlayer=PlayerType.Lame;
		lameTick.spriteName = "TickMark";
		if(Statics.hasSwat()) {
			swatTick.spriteName="BLANK";
			priceSwat.SetActive(false);
		} else {
			swatTick.spriteName="Lock";
			priceSwat.SetActive(true);
		}
		if(Statics.hasLambo()) {
			lamboTick.spriteName="BLANK";
			priceLambo.SetActive(false);
		} else {
			lamboTick.spriteName="Lock";
			priceLambo.SetActive(true);
		}
	}
	
	void SetLambo() {
		if(Statics.hasLambo()) {
			Statics.currentPlayer=PlayerType.Lambo;
			lamboTick.spriteName = "TickMark";
			lameTick.spriteName = "BLANK";
			if(Statics.hasSwat()) {
				swatTick.spriteName="BLANK";
				priceSwat.SetActive(false);
			} else {
				swatTick.spriteName="Lock";
				priceSwat.SetActive(true);
			}
		} else {
			
			if(Statics.GetGems() >= 30000) {
				EtceteraAndroid.showAlert("Unlock Lambo","You have to unlock this: proceed?","Get Lambo","Not Now");
			} else {
				EtceteraAndroid.showAlert("NOT ENOUGH GEMS","You don't have enough Gems! You can buy some or you have to earn them playing more :)","OK");
			}
				
		}		
	}
	
	void SetSwat() {
		if(Statics.hasSwat()) {
			Statics.currentPlayer=PlayerType.Swat;
			swatTick.spriteName = "TickMark";
			lameTick.spriteName = "BLANK";
			if(Statics.hasLambo()) {
				lamboTick.spriteName="BLANK";
				priceLambo.SetActive(false);
			} else {
				lamboTick.spriteName="Lock";
				priceLambo.SetActive(true);
			}
		} else {
			if(Statics.GetGems() >= 10000) {
				EtceteraAndroid.showAlert("Unlock Swat Van","You have to unlock this: proceed?","Get Swat Van","Not Now");
			} else {
				EtceteraAndroid.showAlert("NOT ENOUGH GEMS","You don't have enough Gems! You can buy some or you have to earn them playing more :)","OK");
			}
		}	
	}
	
	void SetDay() {
		Statics.currentRoad=RoadType.Day;
		dayTick.spriteName = "TickMark";
		if(Statics.hasNight()) {
			nightTick.spriteName="BLANK";
			priceNight.SetActive(false);
		} else {
			nightTick.spriteName="Lock";
			priceNight.SetActive(true);
		}
		if(Statics.hasRain()) {
			rainTick.spriteName="BLANK";
			priceRain.SetActive(false);
		} else {
			rainTick.spriteName="Lock";
			priceRain.SetActive(true);
		}
	}
	
	void SetNight() {
		if(Statics.hasNight()) {
			Statics.currentRoad=RoadType.Night;
			nightTick.spriteName = "TickMark";
			dayTick.spriteName = "BLANK";
			if(Statics.hasRain()) {
				rainTick.spriteName="BLANK";
				priceRain.SetActive(false);
			} else {
				rainTick.spriteName="Lock";
				priceRain.SetActive(true);
			}
		} else {
			if(Statics.GetGems() >= 10000) {
				EtceteraAndroid.showAlert("Unlock Night Road","You have to unlock this: proceed?","Get Night Road","Not Now");
			} else {
				EtceteraAndroid.showAlert("NOT ENOUGH GEMS","You don't have enough Gems! You can buy some or you have to earn them playing more :)","OK");
			}
		}	
	}
	
	void SetRain() {
		if(Statics.hasRain()) {
			Statics.currentRoad=RoadType.Rain;
			rainTick.spriteName = "TickMark";
			dayTick.spriteName = "BLANK";
			if(Statics.hasNight()) {
				nightTick.spriteName="BLANK";
				priceNight.SetActive(false);
			} else {
				nightTick.spriteName="Lock";
				priceNight.SetActive(true);
			}
		} else {
			if(Statics.GetGems() >= 20000) {
				EtceteraAndroid.showAlert("Unlock Rainy Road","You have to unlock this: proceed?","Get Rainy Road","Not Now");
			} else {
				EtceteraAndroid.showAlert("NOT ENOUGH GEMS","You don't have enough Gems! You can buy some or you have to earn them playing more :)","OK");
			}
		}			
	}
	
	void EtceteraAndroidManager_alertButtonClickedEvent(string obj) {
		if(obj.Equals("Get Night Road")) {
			int gems = Statics.GetGems()-10000;
			Statics.SetGems(gems);
			totalGems.text=gems.ToString();
			Statics.nowHasNight();
			SetPrePlayChoices();			
		}
		if(obj.Equals("Get Rainy Road")) {
			int gems = Statics.GetGems()-20000;
			Statics.SetGems(gems);
			totalGems.text=gems.ToString();
			Statics.nowHasRain();
			SetPrePlayChoices();			
		}
		if(obj.Equals("Get Swat Van")) {
			int gems = Statics.GetGems()-10000;
			Statics.SetGems(gems);
			totalGems.text=gems.ToString();			
			Statics.nowHasSwat();
			SetPrePlayChoices();			
		}
		if(obj.Equals("Get Lambo")) {
			int gems = Statics.GetGems()-30000;
			Statics.SetGems(gems);
			totalGems.text=gems.ToString();
			Statics.nowHasLambo();
			SetPrePlayChoices();			
		}
	}
	
	void PlayAgain() {
		Statics.resuming = false;
		totalGems.text=Statics.GetGems().ToString();
		SetPrePlayChoices();
		ShowPrePlay();
	}
	
	void PlayNow() {
		SetRoad();
		TweenMenuScreen(ref prePlayScreen,false);
		LevelManager.Instance.Start();
	}
	
	void BackFromPrePlay() {
		ShowGameOver();
	}
	
	void BackToMenu() {
		Time.timeScale=1;
		fading.FadeOut();
		TransitionManager.Instance.LoadScene ("MenuScene", true);
		EtceteraAndroid.showProgressDialog("LOADING","crunching bits...");
       if (Statics.hasAds)
        {
            Statics.ShowInterstitial();            
        }
    }
	
	void TweenMenuScreen(ref TweenPosition[] menu, bool forward) {
		for(int i=0;i<menu.Length;i++) {
			menu[i].Play(forward);
		}
	}

	// Update is called once per frame
	void Update () {
		if(Time.timeScale == 0 || LevelManager.Instance == null) return;
		
		if(doCountDown && !timerSuspended) {
			
			countDown-=Time.deltaTime;
			if(countDown<0) { //too late - time's up
				doCountDown=false;
				ShowGameOver();
				return;
			}
			countDownLabel.text=((int)countDown).ToString();
		}
		else {
			if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER) {
				LevelManager.Instance.levelstate = LevelManager.LevelStates.LOADING;
				countDown=10f;
				FlurryAndroid.endTimedEvent("Playing");
				doCountDown=true;
				countDownLabel.text="10";
				ShowCountDown();
			}
		}
	}
}

/*
 * Runs the app-level state machine as a scene singleton. Awake publishes the instance, keeps the
 * screen awake and picks a camera zoom per platform, and Start forces the state to GAME. Each
 * frame Update branches on mainstate: it picks menu or level music through SoundManager, and on
 * the settings, tutorial, game-over and score screens it polls touches on GUIManager elements
 * through InputManager. Those touches toggle and save Preferences, open the rating page, or move
 * to another state. Settings and tutorial lead to each other, and game over leads to score and
 * then to the menu.
 */
using System.Collections.Generic;
using UnityEngine;

public class Main : MonoBehaviour {

	public enum MainStates {
		MENU,
		GAME,
		SETTINGS,
		TUTORIAL,
		GAMEOVER,
		SCORE
	}
	
	public string URL_RATE = "http://www.retro-games-studio.example/retroracing/rate";
	
	/// <summary>
	/// Assigned in Awake; Instance returns null to any caller that runs before this object has
	/// woken, such as Preferences.InsertScore.
	/// </summary>
	static Main instance;
	public static Main Instance {get{return instance;}}
	
	/// <summary>
	/// Read every frame by Update; Start overwrites whatever the inspector set with GAME.
	/// </summary>
	public MainStates mainstate;

	bool gameCenter = false;
	
	static readonly Dictionary<string, string> appIds = new Dictionary<string, string> {
		{"Android", "YOUR_REVMOB_ANDROID_APP_ID"},
		{"IOS", "YOUR_REVMOB_IOS_APP_ID"},
	};

	// Use this for initialization
	void Awake ()
	{
		instance = this;
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// A larger orthographic size shows more of the world: Android gets 12 and every other
		// platform gets 10.
		if(Application.platform == RuntimePlatform.Android) {
			Camera.mainCamera.orthographicSize = 12;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Camera.mainCamera.orthographicSize = 10;
		} else {
			Camera.mainCamera.orthographicSize = 10;
		}
	}

	void Start () {
		Debug.Log ("Creating RevMob Session");
		
		CallAdFullScreen(false);
		
		// The game starts directly in GAME, so the menu-side states are reached only when other
		// code assigns mainstate.
		mainstate = MainStates.GAME;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(mainstate == MainStates.MENU) {
			SoundManager.Instance.PlayMenu();
		} else if (mainstate == MainStates.SETTINGS) {
			SoundManager.Instance.PlayMenu();
			
			// The else-if chain handles at most one button per frame, with the effects toggle
			// checked first.
			if(InputManager.Instance.GetTouchOn(GUIManager.Instance.GUI_Settings_FXON.pixelInset)){
				Preferences.Instance.fxEnabled = !Preferences.Instance.fxEnabled;
				// SaveConfigs rewrites every preference key, including the score table, not just
				// the flag that changed.
				Preferences.Instance.SaveConfigs();
			} else if(InputManager.Instance.GetTouchOn(GUIManager.Instance.GUI_Settings_MUSICON.pixelInset)){
				Preferences.Instance.musicEnabled = !Preferences.Instance.musicEnabled;
				Preferences.Instance.SaveConfigs();
			} else if(InputManager.Instance.GetTouchOn(GUIManager.Instance.GUI_Settings_Rate)){
				Application.OpenURL (URL_RATE);
			} else if(InputManager.Instance.GetTouchOn(GUIManager.Instance.GUI_Settings_Instruc)){
				mainstate = MainStates.TUTORIAL;
			} else if(InputManager.Instance.GetTouchOn(GUIManager.Instance.GUI_Settings_Back)){
				mainstate = MainStates.MENU;
			}
			
		} else if (mainstate == MainStates.TUTORIAL) {
			
			if(InputManager.Instance.GetTouchOn(GUIManager.Instance.GUI_TutorialButton)){
				mainstate = MainStates.SETTINGS;
			}
			
		} else if (mainstate == MainStates.GAME) {
			SoundManager.Instance.PlayLevel();
		} else if (mainstate == MainStates.GAMEOVER) {
			SoundManager.Instance.PlayMenu();
			
			// GAMEOVER and SCORE share the same back button, which moves the game over screen to
			// score and the score screen to the menu.
			if(InputManager.Instance.GetTouchOn(GUIManager.Instance.GUI_GameOver_Back)){
				mainstate = MainStates.SCORE;
			}
			
		} else if (mainstate == MainStates.SCORE) {
			SoundManager.Instance.PlayMenu();
			
			if(InputManager.Instance.GetTouchOn(GUIManager.Instance.GUI_GameOver_Back)){
				mainstate = MainStates.MENU;
			}
		}	
	}
	
	public void CallAdFullScreen (bool chartboost){
	}
	
	public bool isGameCenterEnabled(){
		return false;
	}
}

/*
 * Drives the player's car as a scene singleton. Start restores coins and gems from the level's
 * on-screen counters when resuming, collects child lights and turns them on for night roads. While
 * the level is in GAME, Update times the run and submits minute achievements, steers from the
 * accelerometer or keys, applies gravity and yaw, moves the CharacterController, and swaps
 * collision layers during invisibility. PlayerHitScanner calls the Add and ApplyDamage methods on
 * pickups and hits. At game over the car reports its score and time, then destroys itself.
 */
using System;
using UnityEngine;

public class Player : MonoBehaviour {
	
	static Player instance;
	public static Player Instance {get {return instance;}}
	
	/// <summary>
	/// Layer indices given to colliderObject: collide normally, notCollide while invisibility time
	/// remains.
	/// </summary>
	public int collide=8;
	public int notCollide=14;
	
	public MeshRenderer invisibilityAura;
	public GameObject[] F_Wheels = new GameObject[4];
	public float wheelAcceleration = 10.0f;
	public float torqueAcceleration = 32.0f;
	public GameObject colliderObject;
	public CharacterController controller;
	public AudioSource motor_sound;
	/// <summary>
	/// Starts at 1 and drains by 0.01 per second of play, so it takes 100 s to reach zero
	/// untouched; each hit removes 0.05 and each clock adds 0.05, capped at 1.
	/// </summary>
	public float CheckTime;
	public int Coins;
	public float maxrotor=10.0f;
	public int Gems;
	
	Vector3 linearVector;
	Light[] light;
	
	float elapsedTime=0;
	
	Transform myTransform;
	
	void LightsOff() {
		
		if(light == null) {
			return;
		}
		
		for(int i=0;i<light.Length;i++) {
			light[i].enabled=false;
		}
	}
	
	void LightsOn() {
		
		if(light == null) {
			return;
		}
		
		for(int i=0;i<light.Length;i++) {
			light[i].enabled=true;
			// Multi-core devices with at least 128 MB of graphics memory get per-pixel lights, and
			// devices with at least 64 MB get vertex lights. Anything lower has its lights
			// switched off, so a single-core 128 MB device gets vertex lights.
			if(SystemInfo.processorCount > 1 && SystemInfo.graphicsMemorySize >= 128) {
				light[i].renderMode = LightRenderMode.ForcePixel;
			} else if(SystemInfo.graphicsMemorySize >= 64){
				light[i].renderMode = LightRenderMode.ForceVertex;
			} else {
				light[i].enabled = false;
			}
		}
	}
	
	void Awake () {
		instance = this;
	}
	
	void Start () {
		
		if(!Statics.resuming) {
			Coins = 0;
			Gems = 0;
		} else {
			// TryParse yields 0 when the text is not a number, so an unreadable counter restarts
			// that total at zero.
			int.TryParse(LevelManager.Instance.coinsDisplay.text, out Coins);
			int.TryParse(LevelManager.Instance.gemsDisplay.text, out Gems);
		}
		
		CheckTime = 1;
		elapsedTime = 0;
		
		myTransform = transform;
		
		// Collected once here; lights added to the car later are not switched by LightsOn or
		// LightsOff.
		light = transform.gameObject.GetComponentsInChildren<Light>();
		
		if(Statics.currentRoad == RoadType.Night) {
			LightsOn();
		} else {
			LightsOff();
		}
	}
	
	Quaternion qTmp;
	
	/// <summary>
	/// Each flag makes its achievement submit only once per Player instance; the instance is
	/// destroyed at game over.
	/// </summary>
	bool achieved1Min;
	bool achieved2Min;
	bool achieved3Min;
	bool achieved4Min;
	bool achieved5Min;
	bool achieved6Min;
	bool achieved7Min;
	bool achieved8Min;
	bool achieved9Min;
	bool achieved10Min;
	
	// Update is called once per frame
	void Update () {
		// While paused, no timers, input or game-over handling run.
		if(Time.timeScale == 0) 
			return;
		
		if(LevelManager.Instance.levelstate==LevelManager.LevelStates.GAME) {
			elapsedTime+=Time.deltaTime;
			// These are independent ifs, so one long frame that jumps past several thresholds
			// submits all of those achievements in that frame.
			if(elapsedTime>=600 && !achieved10Min) {
				achieved10Min = true;
				Statics.SubmitAchievement("grp.10min1");
			}
			if(elapsedTime>=540 && !achieved9Min) {
				achieved9Min = true;
				Statics.SubmitAchievement("grp.9min1");
			}
			if(elapsedTime>=480 && !achieved8Min) {
				achieved8Min = true;
				Statics.SubmitAchievement("grp.8min1");
			}
			if(elapsedTime>=420 && !achieved7Min) {
				achieved7Min = true;
				Statics.SubmitAchievement("grp.7min1");
			}
			if(elapsedTime>=360 && !achieved6Min) {
				achieved6Min = true;
				Statics.SubmitAchievement("grp.6min1");
			}
			if(elapsedTime>=300 && !achieved5Min) {
				achieved5Min = true;
				Statics.SubmitAchievement("grp.5min1");
			}
			if(elapsedTime>=240 && !achieved4Min) {
				achieved4Min = true;
				Statics.SubmitAchievement("grp.4min1");
			}
			if(elapsedTime>=180 && !achieved3Min) {
				achieved3Min = true;
				Statics.SubmitAchievement("grp.3min1");
			}
			if(elapsedTime>=120 && !achieved2Min) {
				achieved2Min = true;
				Statics.SubmitAchievement("grp.2min1");
			}
			if(elapsedTime>=60 && !achieved1Min) {
				achieved1Min = true;
				Statics.SubmitAchievement("grp.1MIN1");
			}
			
			PlayCarSound ();
			CheckTime -= Time.deltaTime*0.01f;
			linearVector = Vector3.zero;
			// The accelerometer wins, and keys count only when it reads exactly 0. Because x is
			// torqueAcceleration times input times deltaTime, the yaw below works out to
			// maxrotor/2 times the input: with maxrotor 10, left gives 5 degrees, right -5, and a
			// tilt of 0.4 gives 2.
			if(InputManager.Instance.GetAccelerometer() != 0) {
				linearVector.x = torqueAcceleration * InputManager.Instance.GetAccelerometer() * Time.deltaTime;
			} else if (InputManager.Instance.GetLeftPressed()) {
				linearVector.x += torqueAcceleration * Time.deltaTime;
			} else if (InputManager.Instance.GetRightPressed()) {
				linearVector.x -= torqueAcceleration * Time.deltaTime;
			}
			
			// linearVector is rebuilt every frame, so gravity is a constant downward step per
			// frame, not an accumulating fall speed.
			linearVector.y += Physics.gravity.y*Time.deltaTime;
			
			// Para o Carro gerar esses pequenos rotores sem acumular um rotorzao
			float angle = maxrotor/2 * linearVector.x/(torqueAcceleration*Time.deltaTime);
			
			// THe accelerometer can return nan on OSX if accelerometer emulation is active and mouse is no inside
			// the window
			if(! float.IsNaN(angle))
				myTransform.localRotation = Quaternion.Euler(0, angle, 0);
			
			controller.Move (linearVector);
			
			
			
			
			// Pickups stack, so two invisibility pickups of 10 give 20 s with the collider on the
			// notCollide layer and the aura shown.
			if(invisibilityTime > 0) {
				invisibilityTime -= Time.deltaTime;
				colliderObject.layer = notCollide;
				invisibilityAura.enabled = true;
			} else {
				colliderObject.layer = collide;
				invisibilityAura.enabled = false;
			}
			
		} else if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER) {
			
			Statics.UpdateMyScore(Coins);
			// Elapsed seconds are sent as milliseconds, so 75.5 s becomes 75500.
			Statics.UpdateMyTime((long)TimeSpan.FromSeconds(elapsedTime).TotalMilliseconds);
			
			StopCarSound ();
			// Destroying the car stops this branch from reporting again on later frames.
			Destroy (gameObject);
		}
		
	}
	
	public void ApplyDamage () {
		AudioController.Play ("CarCrash");
		CheckTime -= 0.05f;
	}
	
	float invisibilityTime;
	
	public void AddInvisibility (float qta) {
		invisibilityTime += qta;
	}
	
	public void AddClock () {
		AudioController.Play ("SwordSwipe");
		CheckTime += 0.05f;
		// Clamped so clocks can never raise the timer above its starting value of 1.
		if(CheckTime > 1) CheckTime = 1;
	}
	
	public void AddCoin () {
		AudioController.Play ("Coin");
		// A coin is worth 25 and a sack 100.
		Coins += 25;
	}
	
	public void AddGems (int qta) {
		AudioController.Play ("Gem");
		// Doubling applies before both the run count and the stored total are raised, so a Gem2
		// worth 30 adds 60.
		if(Statics.hasDoubleGems()){
			qta*=2;
		}
		Gems+=qta;
		int gems = Statics.GetGems() + qta;
		Statics.SetGems (gems);
	}
	
	public void AddSack () {
		AudioController.Play ("Coin");
		Coins += 100;
	}
	
	public void PlayCarSound () {
		// Only starts the sound; turning effects off mid-run leaves an already playing motor
		// running until StopCarSound.
		if(Preferences.Instance.fxEnabled && !motor_sound.isPlaying)
			motor_sound.Play ();
	}
	
	public void StopCarSound () {
		motor_sound.Stop ();
	}
	
}

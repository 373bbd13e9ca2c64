using System;
using UnityEngine;

public class Player : MonoBehaviour {
	
	static Player instance;
	public static Player Instance {get {return instance;}}
	
	public int collide=8;
	public int notCollide=14;
	
	public MeshRenderer invisibilityAura;
	public GameObject[] F_Wheels = new GameObject[4];
	public float wheelAcceleration = 10.0f;
	public float torqueAcceleration = 32.0f;
	public GameObject colliderObject;
	public CharacterController controller;
	public AudioSource motor_sound;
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
			int.TryParse(LevelManager.Instance.coinsDisplay.text, out Coins);
			int.TryParse(LevelManager.Instance.gemsDisplay.text, out Gems);
		}
		
		CheckTime = 1;
		elapsedTime = 0;
		
		myTransform = transform;
		
		light = transform.gameObject.GetComponentsInChildren<Light>();
		
		if(Statics.currentRoad == RoadType.Night) {
			LightsOn();
		} else {
			LightsOff();
		}
	}
	
	Quaternion qTmp;
	
	bool a1;
	bool a2;
	bool a3;
	bool a4;
	bool a5;
	bool a6;
	bool a7;
	bool a8;
	bool a9;
	bool a10;
	
	// Update is called once per frame
	void Update () {
		if(Time.timeScale == 0) 
			return;
		
		if(LevelManager.Instance.levelstate==LevelManager.LevelStates.GAME) {
			elapsedTime+=Time.deltaTime;
			if(elapsedTime>=600 && !a10) {
				a10 = true;
				Statics.SubmitAchievement("grp.10min1");
			}
			if(elapsedTime>=540 && !a9) {
				a9 = true;
				Statics.SubmitAchievement("grp.9min1");
			}
			if(elapsedTime>=480 && !a8) {
				a8 = true;
				Statics.SubmitAchievement("grp.8min1");
			}
			if(elapsedTime>=420 && !a7) {
				a7 = true;
				Statics.SubmitAchievement("grp.7min1");
			}
			if(elapsedTime>=360 && !a6) {
				a6 = true;
				Statics.SubmitAchievement("grp.6min1");
			}
			if(elapsedTime>=300 && !a5) {
				a5 = true;
				Statics.SubmitAchievement("grp.5min1");
			}
			if(elapsedTime>=240 && !a4) {
				a4 = true;
				Statics.SubmitAchievement("grp.4min1");
			}
			if(elapsedTime>=180 && !a3) {
				a3 = true;
				Statics.SubmitAchievement("grp.3min1");
			}
			if(elapsedTime>=120 && !a2) {
				a2 = true;
				Statics.SubmitAchievement("grp.2min1");
			}
			if(elapsedTime>=60 && !a1) {
				a1 = true;
				Statics.SubmitAchievement("grp.1MIN1");
			}
			
			PlayCarSound ();
			CheckTime -= Time.deltaTime*0.01f;
			linearVector = Vector3.zero;
			if(InputManager.Instance.GetAccelerometer() != 0) {
				linearVector.x = torqueAcceleration * InputManager.Instance.GetAccelerometer() * Time.deltaTime;
			} else if (InputManager.Instance.GetLeftPressed()) {
				linearVector.x += torqueAcceleration * Time.deltaTime;
			} else if (InputManager.Instance.GetRightPressed()) {
				linearVector.x -= torqueAcceleration * Time.deltaTime;
			}
			
			linearVector.y += Physics.gravity.y*Time.deltaTime;
			
			// Para o Carro gerar esses pequenos rotores sem acumular um rotorzao
			float tmp = maxrotor/2 * linearVector.x/(torqueAcceleration*Time.deltaTime);
			
			// THe accelerometer can return nan on OSX if accelerometer emulation is active and mouse is no inside
			// the window
			if(! float.IsNaN(tmp))
				myTransform.localRotation = Quaternion.Euler(0, tmp, 0);
			
			controller.Move (linearVector);
			
			
			
			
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
			Statics.UpdateMyTime((long)TimeSpan.FromSeconds(elapsedTime).TotalMilliseconds);
			
			StopCarSound ();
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
		if(CheckTime > 1) CheckTime = 1;
	}
	
	public void AddCoin () {
		AudioController.Play ("Coin");
		Coins += 25;
	}
	
	public void AddGems (int qta) {
		AudioController.Play ("Gem");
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
		if(Preferences.Instance.fxEnabled && !motor_sound.isPlaying)
			motor_sound.Play ();
	}
	
	public void StopCarSound () {
		motor_sound.Stop ();
	}
	
}

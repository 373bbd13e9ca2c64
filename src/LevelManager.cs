using UnityEngine;

// The run in GameScene: the car, the traffic and pick-ups, the displays and the end of the run.
public class LevelManager : MonoBehaviour {
	
	public enum LevelStates {
		LOADING,
		GAME,
		GAMEOVER
	}
	
	static LevelManager instance;
	public static LevelManager Instance {get{return instance;}}
	
	public LevelStates levelstate = LevelStates.LOADING;
	
	public UILabel coinsDisplay;
	public UILabel gemsDisplay;
	
	public Player[] cars = new Player[3]; // one per PlayerType
	public Projetor shadow;
	public PowerUp[] pickUps; // Coin, Sack, Clock, Gem1, Gem2, inv
	public Enemy enemy;
	public RagDestruction piece;
	
	public Vector3 startPoint;
	public float[] lanes = new float[]{-3, 0, 3};
	public float spawnDistance = 60.0f;
	public float enemyInterval = 1.5f;
	public float pickUpInterval = 1.0f;
	
	[HideInInspector]
	public PoolingSystem<RagDestruction> piecePool;
	PoolingSystem<PowerUp> enemyPool;
	PoolingSystem<PowerUp>[] pickUpPools;
	
	static PlayerType runCar;
	float enemyTimer;
	float pickUpTimer;
	
	void Awake () {
		instance = this;
		piecePool = new PoolingSystem<RagDestruction>(piece);
		enemyPool = new PoolingSystem<PowerUp>(enemy);
		pickUpPools = new PoolingSystem<PowerUp>[pickUps.Length];
		for(int i=0;i<pickUps.Length;i++) {
			pickUpPools[i] = new PoolingSystem<PowerUp>(pickUps[i]);
		}
	}
	
	// Starts a run, or goes on with the same one when resuming.
	public void Start () {
		if(!Statics.resuming) {
			runCar = Statics.currentPlayer;
			coinsDisplay.text = "0";
			gemsDisplay.text = "0";
		}
		
		Player car = (Player)Instantiate(cars[(int)runCar]);
		car.transform.position = startPoint;
		((Projetor)Instantiate(shadow)).Set(car.transform);
		
		enemyTimer = enemyInterval;
		pickUpTimer = pickUpInterval;
		levelstate = LevelStates.GAME;
	}
	
	void Update () {
		if(Time.timeScale == 0 || levelstate != LevelStates.GAME)
			return;
		
		Player player = Player.Instance;
		coinsDisplay.text = player.Coins.ToString();
		gemsDisplay.text = player.Gems.ToString();
		
		if(player.CheckTime <= 0) {
			Preferences.Instance.InsertScore(player.Coins);
			Preferences.Instance.SaveConfigs();
			levelstate = LevelStates.GAMEOVER;
			return;
		}
		
		enemyTimer -= Time.deltaTime;
		if(enemyTimer <= 0) {
			enemyTimer = enemyInterval;
			Send(enemyPool);
		}
		pickUpTimer -= Time.deltaTime;
		if(pickUpTimer <= 0) {
			pickUpTimer = pickUpInterval;
			Send(pickUpPools[(int)Random.Range(0, pickUpPools.Length - 0.001f)]);
		}
	}
	
	// Sends an element of the pool down a random lane, a little ahead of the car.
	void Send (PoolingSystem<PowerUp> pool) {
		PowerUp element = pool.GetElement();
		element.myPooler = pool;
		element.Activate(new Vector3(lanes[(int)Random.Range(0, lanes.Length - 0.001f)], 0, Player.Instance.transform.position.z + spawnDistance));
	}
}

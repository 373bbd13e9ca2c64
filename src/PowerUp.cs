/*
 * Moves a pickup toward the player along negative z at speedAcceleration per second with gravity,
 * through its CharacterController. When it passes z -13 or the level ends, Desactive returns it to
 * its pool, or parks it at x -120 if no pool owns it.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {
	
	public CharacterController controller;
	public float speedAcceleration;
	
	Vector3 linearVector;
	
	public bool isActive = false;
	
	/// <summary>
	/// Null means no pool manages this pickup, and Desactive then parks it instead of releasing it.
	/// </summary>
	[HideInInspector]
	public PoolingSystem<PowerUp> myPooler = null;
	
	void Start() {}
	
	// Update is called once per frame
	void Update () {
		if(Time.timeScale == 0) 
			return;
		
		if(LevelManager.Instance.levelstate==LevelManager.LevelStates.GAME) {
			if(transform.position.z < -13) {
				Desactive();
				return;
			}
			linearVector = Vector3.zero;
			linearVector.z -= speedAcceleration * Time.deltaTime;
			linearVector.y += Physics.gravity.y*Time.deltaTime;
			controller.Move (linearVector);
		} else if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER) {
			Desactive();
		}
	}
	
	public void Activate(Vector3 position) {
		transform.position = position;
		
		isActive = true;
	}
	
	public void Desactive() {
		if(myPooler != null) {
			// Release the object to the pool.
			myPooler.ReleaseElement(this, true);
		} else {
			isActive = false;
			transform.position = new Vector3(-120, 0, 0);
		}
	}
	
	/// <summary>
	/// Entry point used by PlayerHitScanner when the player collects the pickup.
	/// </summary>
	public void CallDestroy() {
		Desactive();
	}
	
}

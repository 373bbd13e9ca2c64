/*
 * Pooled debris driven by its rigidbody: SetVelocity launches it sideways at rforce and toward
 * negative z at the shared force of 10, spinning about y. Update releases it to MyPooler when it
 * leaves z -23 to 100 during play, or on any frame in the game-over state.
 */
using UnityEngine;

public class RagDestruction : MonoBehaviour {
	
	static float force = 10.0f;
	
	[HideInInspector]
	public PoolingSystem<RagDestruction> MyPooler;
	
	// Update is called once per frame
	void Update () {
		if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME) {
			if(transform.position.z < -23 || transform.position.z > 100) {
				// MyPooler must be assigned before this runs, because there is no fallback when it
				// is null.
				MyPooler.ReleaseElement(this, true);
				return;
			}
		} else if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER) {
			MyPooler.ReleaseElement(this, true);
		}
		
		
	}
	
	public void SetVelocity (float rforce, float angular) {
		rigidbody.velocity = new Vector3(rforce, 0, -force);
		rigidbody.angularVelocity = new Vector3(0,angular,0);
	}
	
	
}

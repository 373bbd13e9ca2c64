using UnityEngine;

// A traffic car: it moves down the road and goes back to its pool as a PowerUp does.
public class Enemy : PowerUp {
	
	public int pieces = 4;
	public float sideForce = 5.0f;
	public float spin = 180.0f;
	
	// The car ran into it: it breaks into pieces.
	public new void CallDestroy () {
		PoolingSystem<RagDestruction> pool = LevelManager.Instance.piecePool;
		for(int i=0;i<pieces;i++) {
			RagDestruction piece = pool.GetElement();
			piece.MyPooler = pool;
			piece.transform.position = transform.position;
			piece.SetVelocity(Random.Range(-sideForce, sideForce), Random.Range(-spin, spin));
		}
		Desactive();
	}
}

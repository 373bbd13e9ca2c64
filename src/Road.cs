/*
 * Scrolls the road's textures backward along v at speedRoll units per second while the level is in
 * GAME. It also scrolls the normal and illumination maps when their flags are set.
 */
using UnityEngine;

public class Road : MonoBehaviour {

	public bool hasNormal=false;
	public bool hasIllum=false;
	
	public MeshRenderer mesh;
	public float speedRoll;
	
	Vector2 offsMain;
	Vector2 offsNorm;
	Vector2 offsIllum;
	
	void Start () {

		// Each road works on its own material copy, so offset changes stay on this renderer.
		mesh.material = new Material(mesh.material);
		
		offsMain = mesh.material.GetTextureOffset("_MainTex");
		if(hasNormal)
			offsNorm = mesh.material.GetTextureOffset("_BumpMap");
		if(hasIllum)
			offsIllum = mesh.material.GetTextureOffset("_Illum");
	}
	
	void Update () {
		// Skips scrolling while paused or before a LevelManager exists.
		if(Time.timeScale == 0 || LevelManager.Instance==null)
			return;
		
		if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME) {
			
			// Offsets are kept in fields instead of read back each frame. With speedRoll 0.5, v
			// drops by 0.5 each second whatever the frame rate.
			offsMain.y -= speedRoll * Time.deltaTime;
			mesh.material.SetTextureOffset("_MainTex", offsMain);
			
			if(hasNormal) {
				offsNorm.y -= speedRoll * Time.deltaTime;
				mesh.material.SetTextureOffset("_BumpMap", offsNorm);
			}
			
			if(hasIllum) {
				offsIllum.y -= speedRoll * Time.deltaTime;
				mesh.material.SetTextureOffset("_Illum", offsIllum);
			}
			
		}
	}
	
}

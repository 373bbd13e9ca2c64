/*
 * Stretches the banner one pixel past every screen edge, then loads scene index 1 once bannerTime
 * seconds have passed.
 */
using UnityEngine;

public class PreLoader : MonoBehaviour {
	
	float timer;
	
	public GUITexture banner;
	
	public float bannerTime = 2.0f;
	
	void Awake () {
		banner.pixelInset = new Rect (-1, -1, Screen.width + 2, Screen.height + 2);
		timer = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if(timer > bannerTime)
			Application.LoadLevel(1);
	}
}

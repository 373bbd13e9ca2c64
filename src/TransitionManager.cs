using System.Collections;
using UnityEngine;

public class TransitionManager : MonoBehaviour {
	
	static TransitionManager instance;
	public static TransitionManager Instance {get{return instance;}}
	
	void Awake () {
		instance = this;
	}
	
	// The callers start the fade themselves: with fade, the scene loads once it is over.
	public void LoadScene (string sceneName, bool fade) {
		StartCoroutine(_LoadScene(sceneName, fade));
	}
	
	IEnumerator _LoadScene (string sceneName, bool fade) {
		if(fade)
			yield return new WaitForSeconds(NGUIFading.Instance.fadingTime);
		Application.LoadLevel(sceneName);
	}
}

/*
 * Turns engine input into the game's questions: which arrow is held, the sideways tilt
 * (acceleration.x), and whether a tap that began this frame falls inside a rectangle or a
 * GUITexture's pixel inset. The most recently awakened instance is reachable statically.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {
	
	static InputManager instance;
	public static InputManager Instance {get{return instance;}}
	
	void Awake () {
		instance = this;
	}
	
	public bool GetLeftPressed () {
		return Input.GetKey(KeyCode.LeftArrow);
	}
	
	public bool GetRightPressed () {
		return Input.GetKey(KeyCode.RightArrow);
	}
	
	public float GetAccelerometer () {
		return Input.acceleration.x;
	}
	
	public bool GetTouchOn (Rect rect) {
		return Input.GetMouseButtonDown(0) && rect.Contains(Input.mousePosition);
	}
	
	public bool GetTouchOn (GUITexture texture) {
		return GetTouchOn(texture.pixelInset);
	}
}

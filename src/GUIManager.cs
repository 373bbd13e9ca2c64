/*
 * Holds the game screen's seven touch-button textures. The most recently awakened GUIManager is
 * reachable through the static Instance, which is assigned in Awake.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour {
	
	static GUIManager instance;
	public static GUIManager Instance {get{return instance;}}
	
	public GUITexture GUI_Settings_FXON;
	public GUITexture GUI_Settings_MUSICON;
	public GUITexture GUI_Settings_Rate;
	public GUITexture GUI_Settings_Instruc;
	public GUITexture GUI_Settings_Back;
	public GUITexture GUI_TutorialButton;
	public GUITexture GUI_GameOver_Back;
	
	void Awake () {
		instance = this;
	}
}

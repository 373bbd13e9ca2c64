/*
 * Switches background music between a menu source and a level source, so that through these calls
 * only one plays at a time, and silences both when music is disabled.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	static SoundManager instance;
	public static SoundManager Instance { get { return instance; } }
	
	public AudioSource Menu;
	public AudioSource Level;
	
	/// <summary>
	/// The most recent instance to wake becomes the shared Instance.
	/// </summary>
	void Awake () { instance = this; }
	
	void Start () {
		if(!Menu) Debug.LogError("Menu_Source not setted!");
		if(!Level) Debug.LogError("Level_Source not setted!");
		
		AllStop();
	}
	
	public void PlayMenu () {
		if(Preferences.Instance.musicEnabled){
			// The isPlaying check keeps repeated calls from restarting the track.
			if(!Menu.isPlaying) {
				AllStop();
				Menu.Play();
			}
		} else {
			AllStop();
		}
	}
	
	public void PlayLevel () {
		if(Preferences.Instance.musicEnabled){
			if(!Level.isPlaying) {
				AllStop();
				Level.Play();
			}
		} else {
			AllStop();
		}
	}
	
	public void AllStop () {
		Menu.Stop();
		Level.Stop();
	}
}

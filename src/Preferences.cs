/*
 * Holds the sound toggles and a three-entry score table, persisted in PlayerPrefs under fxenabled,
 * musicenabled and score_0 to score_2. Awake loads them, or writes defaults when any key is
 * missing. SaveConfigs writes all of them back, and InsertScore keeps the table in descending
 * order.
 */
using UnityEngine;

public class Preferences : MonoBehaviour {
	
	const string fxkey  = "fxenabled";
	const string musickey  = "musicenabled";
	const string scorekey  = "score_";
	
	static Preferences instance;
	public static Preferences Instance { get{ return instance; } }
	
	public bool musicEnabled;
	public bool fxEnabled;
	public int gamecenterscore;
	public int[] score = new int[]{0,0,0}; // Store the scores on Preferences!!!
	
	void Awake () {
		instance = this;
		LoadConfigs();
	}
	
	public void LoadConfigs () {
		// All or nothing: if any single key is missing, both toggles reset to true and the
		// in-memory scores, zeros at startup, are written over the stored ones.
		if(CheckConfigs()){
			fxEnabled = PlayerPrefs.GetInt(fxkey) == 1;
			musicEnabled = PlayerPrefs.GetInt(musickey) == 1;
			for (int i = 0; i < score.Length; i++) {
				score[i] = PlayerPrefs.GetInt(scorekey + i);
			}
		} else {
			fxEnabled = true;
		    PlayerPrefs.SetInt(fxkey, 1);
			musicEnabled = true;
		    PlayerPrefs.SetInt(musickey, 1);
			for (int i = 0; i < score.Length; i++) {
				PlayerPrefs.SetInt((scorekey + i), score[i]);
			}
		}
	}
	
	public bool CheckConfigs () {
		bool fxChecker = PlayerPrefs.HasKey(fxkey);
		bool musicChecker = PlayerPrefs.HasKey(musickey);
		int i=0; bool scoreChecker = true;
		// Stops at the first missing score key.
		while(i<score.Length && scoreChecker) {
			if(!PlayerPrefs.HasKey(scorekey + i)) {
				scoreChecker = false;	
			}
			i++;
		}
		return (fxChecker && musicChecker && scoreChecker);
	}
	
	public void SaveConfigs () {
		if(fxEnabled){
		    PlayerPrefs.SetInt(fxkey, 1);
		} else {
			PlayerPrefs.SetInt(fxkey, 0);
		}
		if(musicEnabled){
		    PlayerPrefs.SetInt(musickey, 1);
		} else {
			PlayerPrefs.SetInt(musickey, 0);
		}
		
		for (int i = 0; i < score.Length; i++) {
			PlayerPrefs.SetInt((scorekey + i), score[i]);
		}
	}
	
	/// <summary>
	/// Example: with {50,30,10}, inserting 40 gives {50,40,30}, and inserting 30 lands after the
	/// existing 30, giving {50,30,30}. A value below every entry changes nothing. Nothing is
	/// persisted until SaveConfigs runs.
	/// </summary>
	public void InsertScore (int insertion) {
		int i=0; bool stop=false;
		while(!stop && i < score.Length) {
			if(score[i] < insertion) {
				for(int j=score.Length-1;j>i;j--) {
					score[j] = score[j-1];
				}
				score[i] = insertion;
				stop = true;
			}
			i++;
		}
		
		if(Main.Instance.isGameCenterEnabled()) {
		}
	}

	
}

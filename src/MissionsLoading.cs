/*
 * Scene 4 ("Loading"), the mission screen between menus and runs. It shows the current mission
 * (mission 1 is copied in on the first visit). When all four objectives are done it plays the
 * MissionComplete animation, whose events pay the reward and copy in the next mission
 * (NextMission) and then leave (LoadGame); otherwise it leaves after showSeconds. It leaves to the
 * scene that the saved NextMenu names (1 menu, 2 run, 7 friends).
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class MissionsLoading : MonoBehaviour
{
	public static MissionsLoading instance;
	public bool beginMissionsLoading;
	public TextMesh title;
	public TextMesh reward;
	public TextMesh[] objectives;
	public MissionComplete complete;
	public float showSeconds = 2f;

	public virtual void Awake() {
		instance = this;
		beginMissionsLoading = true;
		Time.timeScale = 2; // the pause menu leaves it at 0
	}

	public virtual void Start() {
		if(EncryptedPlayerPrefs.GetInt("currentMission_N") == 0)
			CopyMission(1);
		Show();
		for(int k=1; k<=4; k++)
			if(!Missions.IsComplete(k, EncryptedPlayerPrefs.GetInt("currentMission_Obj"+k+"_numberOf"))) {
				StartCoroutine(LoadNext());
				return;
			}
		complete.gameObject.SetActiveRecursively(true);
		complete.animation.Play();
	}

	public virtual void MissionComplete() {
		EncryptedPlayerPrefs.SetInt("MyMoney", EncryptedPlayerPrefs.GetInt("MyMoney") + EncryptedPlayerPrefs.GetInt("currentMission_Reward"));
		CopyMission(EncryptedPlayerPrefs.GetInt("currentMission_N") + 1);
		Show();
	}

	public virtual IEnumerator LoadNext() {
		yield return new WaitForSeconds(showSeconds);
		int next = EncryptedPlayerPrefs.GetInt("NextMenu");
		beginMissionsLoading = false;
		Application.LoadLevel(next == 0 ? 1 : next);
	}

	public virtual void Show() {
		title.text = EncryptedPlayerPrefs.GetString("currentMission_Title");
		reward.text = string.Empty + EncryptedPlayerPrefs.GetInt("currentMission_Reward");
		for(int k=1; k<=4; k++)
			objectives[k-1].text = Missions.ObjectiveText(k, EncryptedPlayerPrefs.GetInt("currentMission_Obj"+k+"_numberOf"));
	}

	// Copies MissionN_* into currentMission_* with fresh progress. The objective's type goes under
	// the bare key currentMission_ObjK, which ShopMenu reads; a missing word is written as "none".
	public static void CopyMission(int n) {
		string m = "Mission"+n;
		EncryptedPlayerPrefs.SetInt("currentMission_N", n);
		EncryptedPlayerPrefs.SetString("currentMission_Title", EncryptedPlayerPrefs.GetString(m+"_Title"));
		EncryptedPlayerPrefs.SetInt("currentMission_Reward", EncryptedPlayerPrefs.GetInt(m+"_Reward"));
		string word = EncryptedPlayerPrefs.GetString(m+"_Word");
		EncryptedPlayerPrefs.SetString("currentMission_Word", word == string.Empty ? "none" : word);
		string[] ints = {"", "_Var1", "_Var2", "_goal", "_GoalType", "_OneRun", "_Resets"};
		for(int k=1; k<=4; k++) {
			string o = m+"_Obj"+k;
			string c = "currentMission_Obj"+k;
			foreach(string s in ints)
				EncryptedPlayerPrefs.SetInt(c+s, EncryptedPlayerPrefs.GetInt(o+s));
			EncryptedPlayerPrefs.SetString(c+"_Title", EncryptedPlayerPrefs.GetString(o+"_Title"));
			EncryptedPlayerPrefs.SetString(c+"_Tip", EncryptedPlayerPrefs.GetString(o+"_Tip"));
			EncryptedPlayerPrefs.SetInt(c+"_complete", 0);
			EncryptedPlayerPrefs.SetInt(c+"_numberOf", 0);
		}
	}
}

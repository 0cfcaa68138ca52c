/*
 * The run's mission tracker (GameGod.missions). The current mission's four objectives are the
 * currentMission_ObjK_* saves that MissionsLoading copies from MissionN_*. numberOf holds their
 * counts and initialNumberOf the counts at the start of the run: an objective with Resets=1 is
 * reported as a running total (the run's coins), so it counts from there. Every change is saved at
 * once, so game over and the pause menu keep it too. Achievements (plain PlayerPrefs AchN*, as
 * Definitions writes them) count under "<id>_numberOf" up to "<id>_goal"; LevelClear sends them.
 */
using UnityEngine;

[System.Serializable]
public class Missions : MonoBehaviour
{
	public int[] numberOf = new int[4];
	public int[] initialNumberOf = new int[4];
	public GameObject popup;
	public TextMesh popupText;
	public TextMesh[] listToShow;
	public float popupSeconds = 3f;
	private float popupEnd;

	public virtual void Update() {
		if(popup.active && Time.time > popupEnd)
			ClosePopup();
	}

	// At the start of a run: load the saved counts; an unfinished one-run objective starts over.
	public virtual void ResetMissionProgress() {
		for(int k=0; k<4; k++) {
			string o = "currentMission_Obj"+(k+1);
			int n = EncryptedPlayerPrefs.GetInt(o+"_numberOf");
			bool done = IsComplete(k+1, n);
			if(!done && EncryptedPlayerPrefs.GetInt(o+"_OneRun") == 1)
				n = 0;
			numberOf[k] = n;
			initialNumberOf[k] = n;
			EncryptedPlayerPrefs.SetInt(o+"_numberOf", n);
			EncryptedPlayerPrefs.SetInt(o+"_complete", done ? 1 : 0);
		}
	}

	public virtual void ReportEvent(int type, int a1, int a2, int howMuch) {
		for(int k=0; k<4; k++) {
			string o = "currentMission_Obj"+(k+1);
			if(EncryptedPlayerPrefs.GetInt(o) != type || EncryptedPlayerPrefs.GetInt(o+"_complete") == 1)
				continue;
			if(!Passes(EncryptedPlayerPrefs.GetInt(o+"_GoalType"), a1, a2, EncryptedPlayerPrefs.GetInt(o+"_Var1"), EncryptedPlayerPrefs.GetInt(o+"_Var2")))
				continue;
			numberOf[k] = (EncryptedPlayerPrefs.GetInt(o+"_Resets") == 1 ? initialNumberOf[k] : numberOf[k]) + howMuch;
			Save(k);
		}
		
		int count = PlayerPrefs.GetInt("AchNumber");
		for(int n=1; n<=count; n++) {
			string a = "Ach"+n;
			if(PlayerPrefs.GetInt(a) != type || !Passes(0, a1, a2, PlayerPrefs.GetInt(a+"_Var1"), PlayerPrefs.GetInt(a+"_Var2")))
				continue;
			string id = PlayerPrefs.GetString(a+"_ID");
			int goal = PlayerPrefs.GetInt(id+"_goal");
			PlayerPrefs.SetInt(id+"_numberOf", Mathf.Min(PlayerPrefs.GetInt(id+"_numberOf")+howMuch, goal));
		}
	}

	public virtual void SaveAndClearMissionProgress() {
		for(int k=0; k<4; k++)
			Save(k);
	}

	public virtual void ClosePopup() {
		popup.SetActiveRecursively(false);
	}

	// The pause menu's list of objectives.
	public virtual void RefreshListToShow() {
		for(int k=0; k<4; k++)
			listToShow[k].text = ObjectiveText(k+1, numberOf[k]);
	}

	private void Save(int k) {
		string o = "currentMission_Obj"+(k+1);
		numberOf[k] = Mathf.Max(numberOf[k], EncryptedPlayerPrefs.GetInt(o+"_numberOf")); // the store writes a buy there
		EncryptedPlayerPrefs.SetInt(o+"_numberOf", numberOf[k]);
		if(EncryptedPlayerPrefs.GetInt(o+"_complete") != 1 && IsComplete(k+1, numberOf[k])) {
			EncryptedPlayerPrefs.SetInt(o+"_complete", 1);
			popupText.text = ObjectiveText(k+1, numberOf[k]);
			popup.SetActiveRecursively(true);
			popupEnd = Time.time + popupSeconds;
		}
	}

	// GoalType 0: Var1 and Var2 (when not 0) must equal the event's args; 1: arg1 at least Var1; 2: arg1 under Var1.
	public static bool Passes(int goalType, int a1, int a2, int var1, int var2) {
		if(var2 != 0 && a2 != var2)
			return false;
		if(goalType == 1)
			return a1 >= var1;
		if(goalType == 2)
			return a1 < var1;
		return var1 == 0 || a1 == var1;
	}

	public static bool IsComplete(int obj, int n) {
		string o = "currentMission_Obj"+obj;
		return EncryptedPlayerPrefs.GetInt(o+"_complete") == 1 || n >= EncryptedPlayerPrefs.GetInt(o+"_goal");
	}

	public static string ObjectiveText(int obj, int n) {
		string o = "currentMission_Obj"+obj;
		if(IsComplete(obj, n))
			return EncryptedPlayerPrefs.GetString(o+"_Title")+"  "+ReadConfig.Instance.Content("Complete");
		return EncryptedPlayerPrefs.GetString(o+"_Title")+"  "+n+"/"+EncryptedPlayerPrefs.GetInt(o+"_goal");
	}
}

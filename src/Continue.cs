/*
 * Drives the continue prompt: each UpdateIt shows and stores the current cost multiplier in the
 * "multiplier" pref, then doubles it. Die and Save set GameGod's continue flags and hide go.
 */
using UnityEngine;

[System.Serializable]
public class Continue : MonoBehaviour {
	private GameGod gamegod;
	public TextMesh title;
	public GameObject go;
	public int multiplier;
	public TextMesh continuesYouHave;
	public TextMesh continuesYouLose;
	
	[System.NonSerialized]
	public static Continue instance;
	
	// Use this for initialization
	public virtual void Start () {
		// Static handle points at the most recently started instance.
		instance = this;
		gamegod = GameGod.instance;
		multiplier = 1;
		
		EncryptedPlayerPrefs.SetInt("multiplier",multiplier);
		continuesYouLose.text = string.Empty + multiplier;
		continuesYouHave.text = string.Empty + EncryptedPlayerPrefs.GetInt("continues");
		animation["continueNew"].speed = 0.4f;
	}
	
	public virtual void UpdateIt () {
		if(EncryptedPlayerPrefs.GetInt("firstBuySixRentCar", 0) == 1)
			title.text = "购买5颗复活药丸并购买5次租用跑车";
		continuesYouLose.text = string.Empty + multiplier;
		EncryptedPlayerPrefs.SetInt("multiplier",multiplier);
		continuesYouHave.text = string.Empty + EncryptedPlayerPrefs.GetInt("continues");
		
		// Shown before doubling, so calls display 1, 2, 4. GoBackOneMultiplier halves with a floor
		// of 1: 4 becomes 2, and 1 stays 1.
		multiplier *= 2;
	}
	
	public virtual void GoBackOneMultiplier(){
		multiplier = Mathf.Max(1, multiplier/2);
	}

	public virtual void Die(){
		// Once saved, Die does nothing, so a prior Save is not undone.
		if(gamegod.saveMe) return;
		gamegod.saveMe = false;
		gamegod.waitForContinue = false;
		go.SetActiveRecursively(false);
	}
	
	public virtual void Save(){
		gamegod.saveMe = true;
		gamegod.waitForContinue = false;
		go.SetActiveRecursively(false);
	}
}

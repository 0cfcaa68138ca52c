/*
 * Shows a modal that pauses the game. Confirming clears the double-jump and blood-money tutorial
 * flags, hides the dialog and unpauses.
 */
using UnityEngine;

[System.Serializable]
public class ConfirmBuyDlgSH : MonoBehaviour {

	private GameGod ggod;
	
	public virtual void showQR(){
		if(ggod==null)
			ggod=GameGod.instance;
		
		ggod.PauseGame2 ();
		
		gameObject.SetActiveRecursively (true);
	}

	
	public virtual void onYes(){
		if(ggod==null)
			ggod=GameGod.instance;
		
		ggod.setPlayerTutorialDoubleJump(false);
		ggod.tutorialBloodMoney = false;
		gameObject.SetActiveRecursively (false);
		ggod.UnpauseGame ();
	}
	
	public virtual void Main ()
	{
	}
}

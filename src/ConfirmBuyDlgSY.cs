/*
 * Shows an item prompt with a numeric type and pauses the game. onYes acts on that type, then
 * hides the dialog and unpauses.
 */
using UnityEngine;

[System.Serializable]
public class ConfirmBuyDlgSY : MonoBehaviour {

	public string Item;
	public TextMesh TxtName;
	public TextMesh TxtDscr;
	public MeshRenderer Icon;
	
	
	private GameGod ggod;
	private GobalData gdata;
	
	public int type;

	
	public virtual void showBuyMsg(ShopItemSimple info, int type_){
		if(ggod==null)
			ggod=GameGod.instance;
		
		type = type_;
			
		ggod.PauseGame2 ();
				
		Item = info.Item;
		TxtName.text = info.Tname;
		TxtDscr.text = info.Tdscr;		
		Icon.sharedMaterial = info.mat;			
		
		gameObject.SetActiveRecursively (true);
					
	}

	
	public virtual void onYes(){
		if(ggod==null)
			ggod = GameGod.instance;
		if (gdata == null)
			gdata = GobalData.Instance;
		
		// Type 0 turns on the double-jump tutorial and type 1 turns on the blood-money flag. Type
		// 3 is checked separately, and any other value only closes the dialog.
		if (type == 0)
		{
			ggod.setPlayerTutorialDoubleJump(true);	
		}
		else if(type == 1)
		{
			ggod.tutorialBloodMoney = true;	
		}
		
		if(type == 3)
		{
			// Only when useRC returns true: calls onClickRentCar, adds one rent car, then
			// refreshes the button.
			if(gdata.useRC())
			{
				ggod.onClickRentCar();
				GobalData.Instance.addRentCar(1);
				ggod.UpdateRentCarBtn();
			}
		}
		gameObject.SetActiveRecursively (false);
		ggod.UnpauseGame ();
	}
	
	public virtual void Main ()
	{
	}
}

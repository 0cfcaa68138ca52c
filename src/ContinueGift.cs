/*
 * Sells a gift that grants extra continues. With no SDK, Pay reports success directly; otherwise
 * it asks SDKManager and blocks repeat requests until PayCallback.
 */
using UnityEngine;

[System.Serializable]
public class ContinueGift : MonoBehaviour {
	
	public GameObject page;
	
	private bool _IsPaying;
	
	public virtual void OnEnable()
	{
		Debug.Log("------OnEnable");
	}
	
	public virtual void ShowView(){
		page.SetActiveRecursively(true);
	}
	
	public virtual void CloseView(){
		page.SetActiveRecursively(false);
		GameGod.instance.OpenSecondContinue();
	}
	
	public virtual void Pay(){
		if(GameConfig.SDK == GameConfig.SDKType.NULL){
			PayCallback("0;null");
			return;
		}
		if(!_IsPaying)
		{
			SDKManager.Instance.PayGift("continue", gameObject.name, "PayCallback");
			_IsPaying = true;
		}
	}
	
	public virtual void PayCallback(string result)
	{
		// Cleared on every result, so a failed payment can be retried.
		_IsPaying = false;
		if(SDKManager.Instance.IsPaySuccess(result))
		{
			int continue_temp = EncryptedPlayerPrefs.GetInt("continues");
			Debug.Log("old continues = " + continue_temp);
			// Adds six continues, for example 3 becomes 9.
			continue_temp += 6;
			EncryptedPlayerPrefs.SetInt("continues",continue_temp);
			CloseView();
		}
	}
}

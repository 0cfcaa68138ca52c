/*
 * Receives results from the payment SDK layer and turns purchased product ids into saved game
 * rewards. Start either asks SDKManager to initialise or, when no SDK is configured, calls
 * InitResult directly. InitResult loads the first scene and then re-queries each stored trade,
 * naming QueryCallback as the reply method on this GameObject. QueryCallback reduces each reply to
 * a product id and passes it to both the gift and the shop handlers. Rewards are written to
 * EncryptedPlayerPrefs, and some shop items are also placed into power slots by ActivatePower.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AndroidSDK : MonoBehaviour
{
	/// <summary>
	/// Callback names kept as strings. Only QUERY_CALLBACK is read here, and it is passed to
	/// SDKManager.QueryTrade.
	/// </summary>
	private string TARGET;

	private string INIT_CALLBACK;

	private string PAY_CALLBACK;

	private string DESTROY_CALLBACK;

	private string QUERY_CALLBACK;

	/// <summary>
	/// Pause state is flipped on every OnApplicationPause call, so it relies on pause and resume
	/// calls alternating.
	/// </summary>
	private bool _IsPaused;

	public AndroidSDK()
	{
		this.TARGET = "SDK";
		this.INIT_CALLBACK = "InitResult";
		this.PAY_CALLBACK = "PayResult";
		this.DESTROY_CALLBACK = "DestroyResult";
		this.QUERY_CALLBACK = "QueryCallback";
	}

	public virtual void Start()
	{
		// Keeps this object alive across LoadLevel, because InitResult switches scenes and trade
		// queries reply to it afterwards.
		UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
		if (GameConfig.SDK == GameConfig.SDKType.SDKType_No)
		{
			// With no SDK there is no asynchronous init, so the init path runs at once with the
			// placeholder message "null".
			this.InitResult("null");
		}
		else
		{
			SDKManager.Instance.Init();
			UnityEngine.Debug.Log("In Unity~~~~~ init SDK");
		}
	}

	public virtual void Update()
	{
	}

	public virtual void OnApplicationPause()
	{
		// Only the YouShu SDK reacts to pause. The instance from SDKManager is cast to AndroidMM,
		// so it must be that type when this SDK is selected.
		if (GameConfig.SDK == GameConfig.SDKType.SDKType_YouShu)
		{
			AndroidMM androidMM = (AndroidMM)SDKManager.Instance.GetSDKInstance();
			this._IsPaused = !this._IsPaused;
			if (this._IsPaused)
			{
				UnityEngine.Debug.Log("AndroidSDK Pause");
				androidMM.YouShuPause();
			}
			else
			{
				UnityEngine.Debug.Log("AndroidSDK Resume");
				androidMM.YouShuResume();
			}
		}
	}

	public virtual void InitResult(string message)
	{
		UnityEngine.Debug.Log("InitResult : " + message);
		// Players with a save (hasSave == 1) go to scene 4 with NextMenu set to 2. Everyone else
		// goes to scene 1.
		if (EncryptedPlayerPrefs.GetInt("hasSave") == 1)
		{
			EncryptedPlayerPrefs.SetInt("NextMenu", 2);
			Application.LoadLevel(4);
		}
		else
		{
			Application.LoadLevel(1);
		}
		// Stored trades are numbered 1 to TradeNoCount and are walked from the highest down. For
		// example, a count of 2 queries TradeNo2/PayCode2 and then TradeNo1/PayCode1, passing the
		// index as a string. A count of 0 queries nothing.
		int tradeCount = EncryptedPlayerPrefs.GetInt("TradeNoCount", 0);
		int num = 0;
		num = tradeCount;
		while (num > 0)
		{
			string tradeNo = EncryptedPlayerPrefs.GetString("TradeNo" + num, string.Empty);
			string payCode = EncryptedPlayerPrefs.GetString("PayCode" + num, string.Empty);
			SDKManager.Instance.QueryTrade(tradeNo, num.ToString(), this.gameObject.name, this.QUERY_CALLBACK, payCode);
			num--;
		}
	}

	public virtual void PayResult(string message)
	{
		UnityEngine.Debug.Log("PayResult : " + message);
	}

	public virtual void DestroyResult(string message)
	{
		UnityEngine.Debug.Log("DestroyResult : " + message);
	}

	public virtual void QueryCallback(string result)
	{
		// The helper reduces the raw SDK reply to a product id. An empty id or the text "null"
		// grants nothing.
		string text = SDKManager.QueryCallbackHelper(result);
		if (text != string.Empty && text != "null")
		{
			// Both handlers get every id. Their id sets don't overlap, so one of them grants the
			// reward and the other only logs that it doesn't know the id.
			this.HandleGiftResult(text);
			this.HandleShopResult(text);
		}
	}

	public virtual void HandleGiftResult(string productId)
	{
		string text = productId;
		// Gift_NewHand goes through GameGod and GobalData. Gift_Festival adds 5 rent cars and 5
		// continues and marks FestivalGift. Gift_Continue adds 6 continues.
		if (text == "Gift_NewHand")
		{
			GameGod.instance.BuySth();
			GobalData.Instance.didBuyXs();
		}
		else if (text == "Gift_Festival")
		{
			GobalData.Instance.addRentCar(5);
			EncryptedPlayerPrefs.SetInt("continues", EncryptedPlayerPrefs.GetInt("continues") + 5);
			EncryptedPlayerPrefs.SetInt("FestivalGift", 1);
		}
		else if (text == "Gift_Continue")
		{
			int num = EncryptedPlayerPrefs.GetInt("continues");
			num += 6;
			EncryptedPlayerPrefs.SetInt("continues", num);
		}
		else
		{
			UnityEngine.Debug.Log("Dont have gift productId = " + productId);
		}
	}

	public virtual void HandleShopResult(string productId)
	{
		// text holds either a prefs key to unlock or a numeric amount parsed with parseInt. num
		// holds the current MyMoney balance before the amount is added.
		string text = string.Empty;
		int num = 0;
		string text2 = productId;
		if (text2 == "Shop_FullHp")
		{
			GobalData.Instance.fillFullHp();
		}
		else if (text2 == "Shop_Airdrop")
		{
			text = "airdropParadise";
			// Unlock pattern: the item key and "JUST"+key are both set to 1.
			EncryptedPlayerPrefs.SetInt(string.Empty + text, 1);
			EncryptedPlayerPrefs.SetInt("JUST" + text, 1);
		}
		else if (text2 == "Shop_TwoChance")
		{
			text = "2chance";
			EncryptedPlayerPrefs.SetInt(string.Empty + text, 1);
			EncryptedPlayerPrefs.SetInt("JUST" + text, 1);
		}
		else if (text2 == "Shop_Rent1Car")
		{
			GobalData.Instance.addRentCar(1);
		}
		else if (text2 == "Shop_Rent6Car")
		{
			GobalData.Instance.addRentCar(6);
		}
		else if (text2 == "Shop_Continues10")
		{
			text = "10";
			EncryptedPlayerPrefs.SetInt("continues", EncryptedPlayerPrefs.GetInt("continues") + UnityBuiltins.parseInt(text));
		}
		else if (text2 == "Shop_Continues5")
		{
			text = "5";
			EncryptedPlayerPrefs.SetInt("continues", EncryptedPlayerPrefs.GetInt("continues") + UnityBuiltins.parseInt(text));
		}
		else if (text2 == "Shop_Norris")
		{
			text = "norris";
			EncryptedPlayerPrefs.SetInt(string.Empty + text, 1);
			EncryptedPlayerPrefs.SetInt("JUST" + text, 1);
		}
		else if (text2 == "Shop_Seagel")
		{
			text = "seagel";
			EncryptedPlayerPrefs.SetInt(string.Empty + text, 1);
			EncryptedPlayerPrefs.SetInt("JUST" + text, 1);
		}
		else if (text2 == "Shop_Mj")
		{
			text = "mj";
			EncryptedPlayerPrefs.SetInt(string.Empty + text, 1);
			EncryptedPlayerPrefs.SetInt("JUST" + text, 1);
		}
		else if (text2 == "SpaceShip3")
		{
			text = "spaceShip3";
			EncryptedPlayerPrefs.SetInt(string.Empty + text, 1);
			EncryptedPlayerPrefs.SetInt("JUST" + text, 1);
		}
		else if (text2 == "FullWallet")
		{
			// Wallet packs add 3000, 7000 or 15000 to MyMoney, which counts as 0 when it is
			// missing.
			text = "3000";
			num = EncryptedPlayerPrefs.GetInt("MyMoney", 0);
			EncryptedPlayerPrefs.SetInt("MyMoney", num + UnityBuiltins.parseInt(text));
		}
		else if (text2 == "MoneyBag")
		{
			text = "7000";
			num = EncryptedPlayerPrefs.GetInt("MyMoney", 0);
			EncryptedPlayerPrefs.SetInt("MyMoney", num + UnityBuiltins.parseInt(text));
		}
		else if (text2 == "Millionaire")
		{
			text = "15000";
			num = EncryptedPlayerPrefs.GetInt("MyMoney", 0);
			EncryptedPlayerPrefs.SetInt("MyMoney", num + UnityBuiltins.parseInt(text));
		}
		else if (text2 == "CoinDoubler")
		{
			text = "coinDoubler";
			EncryptedPlayerPrefs.SetInt(string.Empty + text, 1);
			EncryptedPlayerPrefs.SetInt("JUST" + text, 1);
		}
		else if (text2 == "GoldDigger")
		{
			text = "goldDigger";
			EncryptedPlayerPrefs.SetInt(string.Empty + text, 1);
			EncryptedPlayerPrefs.SetInt("JUST" + text, 1);
		}
		else if (text2 == "BloodMoney")
		{
			text = "bloodMoney";
			EncryptedPlayerPrefs.SetInt(string.Empty + text, 1);
			EncryptedPlayerPrefs.SetInt("JUST" + text, 1);
		}
		else if (text2 == "ThreeSkillSlot")
		{
			text = "3upgrades";
			EncryptedPlayerPrefs.SetInt(string.Empty + text, 1);
			EncryptedPlayerPrefs.SetInt("JUST" + text, 1);
		}
		else if (text2 == "Chicks4life")
		{
			text = "chicks4life";
			EncryptedPlayerPrefs.SetInt(string.Empty + text, 1);
			EncryptedPlayerPrefs.SetInt("JUST" + text, 1);
			// These four items are also equipped into a power slot right after they are unlocked.
			this.ActivatePower(text);
		}
		else if (text2 == "Menage")
		{
			text = "menage";
			EncryptedPlayerPrefs.SetInt(string.Empty + text, 1);
			EncryptedPlayerPrefs.SetInt("JUST" + text, 1);
			this.ActivatePower(text);
		}
		else if (text2 == "ThreeHearts")
		{
			text = "3hearts";
			EncryptedPlayerPrefs.SetInt(string.Empty + text, 1);
			EncryptedPlayerPrefs.SetInt("JUST" + text, 1);
			this.ActivatePower(text);
		}
		else if (text2 == "DoubleJump")
		{
			text = "doubleJump";
			EncryptedPlayerPrefs.SetInt(string.Empty + text, 1);
			EncryptedPlayerPrefs.SetInt("JUST" + text, 1);
			this.ActivatePower(text);
		}
		else
		{
			UnityEngine.Debug.Log("Dont have shop productId = " + productId);
		}
	}

	public virtual void ActivatePower(string reference)
	{
		// "3upgrades" is never put into a slot itself. Owning it raises the slot count from 2 to
		// 3.
		if (!(reference == "3upgrades"))
		{
			int num = 0;
			if (EncryptedPlayerPrefs.GetInt("3upgrades") != 1)
			{
				num = 2;
			}
			else
			{
				num = 3;
			}
			// lastSlot is a 0-based slot pointer that wraps to 0 once it reaches the slot count.
			// With 2 slots and lastSlot 2, it wraps to 0, the power is written to upgrade1, and
			// lastSlot is saved as 1. The next power goes to upgrade2 and lastSlot becomes 2.
			int num2 = EncryptedPlayerPrefs.GetInt("lastSlot");
			if (num2 >= num)
			{
				num2 = 0;
			}
			EncryptedPlayerPrefs.SetString("upgrade" + (num2 + 1), reference);
			if (num2 < num)
			{
				num2++;
			}
			EncryptedPlayerPrefs.SetInt("lastSlot", num2);
			// A separate flag, reference + "_Flag", records that this power was activated.
			EncryptedPlayerPrefs.SetInt(reference + "_Flag", 1);
		}
	}

	public virtual void Main()
	{
	}
}

/*
 * Routes payments, trade queries and exit calls from game code to one platform SDK object, and
 * keeps a persistent list of pending trades in EncryptedPlayerPrefs. The SDK is chosen from
 * GameConfig.SDK the first time Instance is read, so Instance must be used before any instance
 * method. Paying looks up product data in ReadConfig, asks the SDK for a pay code, calls the SDK's
 * Pay and stores the returned trade number with AddTrade. Trades live in numbered slots
 * 1..TradeNoCount under the keys TradeNo, ProductId and PayCode plus the slot number; AddTrade
 * appends, RemoveTrade compacts, and QueryCallbackHelper clears slots when a query result comes
 * back.
 */
using UnityEngine;

public class SDKManager : MonoBehaviour {
	public const string CALLBACK_TARGET = "SDK";
	public const string INIT_CALLBACK = "InitResult";
	public const string PAY_CALLBACK = "PayResult";
	public const string DESTROY_CALLBACK = "DestroyResult";
	
	private static SDKManager _Instance = null;
	/// <summary>
	/// The platform SDK that every instance method forwards to; set only by InitManager and never
	/// replaced in this class.
	/// </summary>
	private BaseSDK _SDK;
	/// <summary>
	/// Private so that only the Instance getter creates the single manager.
	/// </summary>
	private SDKManager() {
	}
	
	public static SDKManager Instance {
		get {
			if((object)_Instance == null) // made with new, it has no object and would compare equal to null
			{
				_Instance = new SDKManager();
				_Instance.InitManager();
			} 
			return _Instance;
		}
	}
	
	/// <summary>
	/// Any SDKType other than HuaWei, Migu or MM falls through to AndroidNone, so _SDK is never
	/// left null after this runs.
	/// </summary>
	private void InitManager()
	{
		if(GameConfig.SDK == GameConfig.SDKType.HuaWei)
		{
			_SDK = new AndroidHuaWei();
		}
		else if(GameConfig.SDK == GameConfig.SDKType.Migu)
		{
			_SDK = new AndroidMigu();
		}
		else if(GameConfig.SDK == GameConfig.SDKType.MM)
		{
			_SDK = new AndroidMM();
		}
		else
		{
			_SDK = new AndroidNone();
		}
	}
	
	public BaseSDK GetSDKInstance()
	{
		return _SDK;
	}
	
	public void Init()
	{
		Debug.Log("In Unity~~~~~ init SDK");
		_SDK.Init();
	}
	
	/// <summary>
	/// The gift node's "name" value is a text key that Content turns into the display name; the pay
	/// code comes from the SDK for the same node name.
	/// </summary>
	public string PayGift(string nodeName, string callbackTarget, string callbackMethod)
	{
		string key = ReadConfig.Instance.GetGift(nodeName, "name");
		string productName = ReadConfig.Instance.Content(key);
		string productId = ReadConfig.Instance.GetGift(nodeName, "id");
		string price = ReadConfig.Instance.GetGift(nodeName, "price");
		string payCode = _SDK.GetPayCode(nodeName);
		return Pay(price, productName, productId, callbackTarget, callbackMethod,payCode);
	}
	
	/// <summary>
	/// Same steps as PayGift, but reads the shop section of the config.
	/// </summary>
	public string PayShop( string nodeName, string callbackTarget, string callbackMethod)
	{
		string key = ReadConfig.Instance.GetShop(nodeName, "name");
		string productName = ReadConfig.Instance.Content(key);
		string productId = ReadConfig.Instance.GetShop(nodeName, "id");
		string price = ReadConfig.Instance.GetShop(nodeName, "price");
		string payCode = _SDK.GetPayCode(nodeName);
		return Pay(price, productName, productId, callbackTarget, callbackMethod, payCode);
	}
	
	public string Pay(string price, string productName, string productId,
			string callbackTarget, string callbackMethod,string payCode = "") {

		// Whatever trade number the SDK returns is recorded below, with no check on its value.
		string tradeNo = _SDK.Pay(price, productName, productId, callbackTarget ,callbackMethod,payCode);
		AddTrade(tradeNo, productId, payCode);
		Debug.Log("In Unity~~~~~ pay SDK-------price:" + price + "-----name:" + productName + "-------Id:" + productId + "-----payCode: " + payCode + " ~~~~~ tradeNo = " + tradeNo);
		return tradeNo;
	}
	
	public void QueryTrade(string tradeNo, string index, string callbackTarget, string callbackMethod,string payCode = ""){
		_SDK.QueryTrade(tradeNo, index, callbackTarget, callbackMethod, payCode);
	}
	
	public void DestroySDK()
	{
		Debug.Log("In Unity~~~~~ exit SDK");
		_SDK.Destroy();
	}
#region  for trade callback
	/// <summary>
	/// How a result or code string is read is left to the chosen SDK, so these checks differ by
	/// platform.
	/// </summary>
	public bool IsPaySuccess(string result)
	{
		return _SDK.IsPaySuccess(result);
	}
	
	public bool IsQuerySuccess(string code)
	{
		return _SDK.IsQuerySuccess(code);
	}
	
	public bool IsProcessing(string result)
	{
		return _SDK.IsProcessing(result);
	}
#endregion
#region  sdk extend
	public bool HasExitUI(){
		return _SDK.HasExitUI();
	}
	
	public void ExitWithUI(){
		_SDK.Exit();
	}
#endregion
	
	/// <summary>
	/// Expects "code;tradeNo"; fewer than two parts returns empty and changes nothing. A processing
	/// code also returns empty without touching storage. Otherwise the three keys ending in the
	/// second part are cleared and TradeNoCount drops by one, then the product id is returned only
	/// if the query counts as a success.
	/// </summary>
	public static string QueryCallbackHelper(string result)
	{
		
		string[] results = result.Split(';');
		if(results.Length < 2)
		{
			return string.Empty;
		}
		string code = results[0];
		string tradeNo = results[1];
		if(Instance.IsProcessing(code))
		{
			return string.Empty;
		}
		string productId = EncryptedPlayerPrefs.GetString("ProductId" + tradeNo, string.Empty);
		string payCode = EncryptedPlayerPrefs.GetString("PayCode" + tradeNo, string.Empty);
		int tradeNoCount = EncryptedPlayerPrefs.GetInt("TradeNoCount", 0);
		EncryptedPlayerPrefs.SetInt("TradeNoCount", tradeNoCount - 1);
		EncryptedPlayerPrefs.SetString("TradeNo" + tradeNo, string.Empty);
		EncryptedPlayerPrefs.SetString("ProductId" + tradeNo, string.Empty);
		EncryptedPlayerPrefs.SetString("PayCode" + tradeNo, string.Empty);
		if(Instance.IsQuerySuccess(code))
		{
			Debug.Log("漏单处理结果是成功，获得奖励" + productId);
			return productId;
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Appends one slot: with TradeNoCount 2, the count becomes 3 and the data is written to
	/// TradeNo3, ProductId3 and PayCode3.
	/// </summary>
	public static void AddTrade(string tradeNo, string productId,string payCode="")
	{
		int tradeNoCount = EncryptedPlayerPrefs.GetInt("TradeNoCount", 0);
		++tradeNoCount;
		EncryptedPlayerPrefs.SetInt("TradeNoCount", tradeNoCount);
		EncryptedPlayerPrefs.SetString("TradeNo" + tradeNoCount, tradeNo);
		EncryptedPlayerPrefs.SetString("ProductId" + tradeNoCount, productId);
		EncryptedPlayerPrefs.SetString("PayCode" + tradeNoCount, payCode);
	}
	
	public static void RemoveTrade(string tradeNo)
	{
		int tradeNoCount = EncryptedPlayerPrefs.GetInt("TradeNoCount", 0);
		for(int i = 1; i <= tradeNoCount; i++)
		{
			string tradeNoTemp = EncryptedPlayerPrefs.GetString("TradeNo" + i, string.Empty);
			// An empty trade number or the literal "null" never matches, so nothing is removed for
			// them.
			if(tradeNo != string.Empty && tradeNo != "null" && tradeNo == tradeNoTemp)
			{
				// Shifts each later slot down one: with 3 slots and a match at slot 2, slot 3
				// moves to 2, slot 3 is cleared below and the count becomes 2.
				for(int j = i + 1; j <= tradeNoCount; ++j)
				{
					string tempTradeNo = EncryptedPlayerPrefs.GetString("TradeNo" + j, string.Empty);
					EncryptedPlayerPrefs.SetString("TradeNo" + (j - 1), tempTradeNo);
					string tempProductId = EncryptedPlayerPrefs.GetString("ProductId" + j, string.Empty);
					EncryptedPlayerPrefs.SetString("ProductId" + (j - 1), tempProductId);
					string tempPayCode = EncryptedPlayerPrefs.GetString("PayCode" + j, string.Empty);
					EncryptedPlayerPrefs.SetString("PayCode" + (j - 1), tempPayCode);
				}
				EncryptedPlayerPrefs.SetString("TradeNo" + tradeNoCount, string.Empty);
				EncryptedPlayerPrefs.SetString("ProductId" + tradeNoCount, string.Empty);
				EncryptedPlayerPrefs.SetString("PayCode" + tradeNoCount, string.Empty);
				EncryptedPlayerPrefs.SetInt("TradeNoCount", Mathf.Max(0, tradeNoCount - 1));
				break;
			}
		}
	}
}

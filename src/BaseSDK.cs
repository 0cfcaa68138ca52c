/*
 * What SDKManager asks of a carrier's billing SDK. Init, a pay and a trade query are answered later,
 * by GameObject name and method name: init with "0", a pay with "code;tradeNo", a query with
 * "code;index". Code SUCCESS means paid. A pay answer says paid only when the device holds that
 * trade as paid, and an answered trade leaves SDKManager's queue of unfinished trades.
 */
public class BaseSDK
{
	public const string SUCCESS = "0";
	public const string FAILED = "1";
	public const string PROCESSING = "2";

	protected string sdkName;

	public BaseSDK(string name)
	{
		sdkName = name;
	}

	public virtual void Init()
	{
		BillingDevice.Init(sdkName, SDKManager.CALLBACK_TARGET, SDKManager.INIT_CALLBACK);
	}

	public virtual string GetPayCode(string nodeName)
	{
		return nodeName;
	}

	public virtual string Pay(string price, string productName, string productId, string callbackTarget, string callbackMethod, string payCode)
	{
		return BillingDevice.Pay(sdkName, price, productName, payCode, callbackTarget, callbackMethod);
	}

	public virtual void QueryTrade(string tradeNo, string index, string callbackTarget, string callbackMethod, string payCode)
	{
		BillingDevice.Query(sdkName, tradeNo, index, callbackTarget, callbackMethod);
	}

	public virtual bool IsPaySuccess(string result)
	{
		string[] results = (result ?? string.Empty).Split(';');
		if (results.Length < 2)
		{
			return false;
		}
		if (!IsProcessing(results[0]))
		{
			SDKManager.RemoveTrade(results[1]);
		}
		return results[0] == SUCCESS && BillingDevice.IsPaid(results[1]);
	}

	public virtual bool IsQuerySuccess(string code)
	{
		return code == SUCCESS;
	}

	public virtual bool IsProcessing(string code)
	{
		return code == PROCESSING;
	}

	public virtual bool HasExitUI()
	{
		return false;
	}

	public virtual void Exit()
	{
		BillingDevice.Exit(sdkName);
	}

	public virtual void Destroy()
	{
		BillingDevice.Release(sdkName, SDKManager.CALLBACK_TARGET, SDKManager.DESTROY_CALLBACK);
	}
}

/*
 * A build without a carrier's billing SDK: init is answered at once, and every pay and query is
 * answered unpaid, so nothing is ever granted through it.
 */
public class AndroidNone : BaseSDK
{
	public AndroidNone() : base("None")
	{
	}

	public override void Init()
	{
		BillingDevice.Send(SDKManager.CALLBACK_TARGET, SDKManager.INIT_CALLBACK, SUCCESS);
	}

	public override string Pay(string price, string productName, string productId, string callbackTarget, string callbackMethod, string payCode)
	{
		BillingDevice.Send(callbackTarget, callbackMethod, FAILED + ";null");
		return "null";
	}

	public override void QueryTrade(string tradeNo, string index, string callbackTarget, string callbackMethod, string payCode)
	{
		BillingDevice.Send(callbackTarget, callbackMethod, FAILED + ";" + index);
	}

	public override bool IsPaySuccess(string result)
	{
		base.IsPaySuccess(result);
		return false;
	}

	public override bool IsQuerySuccess(string code)
	{
		return false;
	}

	public override void Exit()
	{
	}

	public override void Destroy()
	{
	}
}

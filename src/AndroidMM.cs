/*
 * The MM billing SDK, with the YouShu statistics that follow the app's pause and resume.
 */
public class AndroidMM : BaseSDK
{
	public AndroidMM() : base("MM")
	{
	}

	public virtual void YouShuPause()
	{
		BillingDevice.Notify(sdkName, "YouShu pause");
	}

	public virtual void YouShuResume()
	{
		BillingDevice.Notify(sdkName, "YouShu resume");
	}
}

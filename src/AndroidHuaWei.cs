/*
 * The HuaWei billing SDK.
 */
public class AndroidHuaWei : BaseSDK
{
	public AndroidHuaWei() : base("HuaWei")
	{
	}
}

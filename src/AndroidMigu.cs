/*
 * The Migu billing SDK, which brings its own exit screen.
 */
public class AndroidMigu : BaseSDK
{
	public AndroidMigu() : base("Migu")
	{
	}

	public override bool HasExitUI()
	{
		return true;
	}
}

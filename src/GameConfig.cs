/*
 * Build settings. SDK names the billing SDK this build talks to; SDKManager picks the BaseSDK
 * subclass from it. The port ships with the MM carrier SDK, so no offline short-cut (PC,
 * Standalone, Debug, NULL, UNKOWN, SDKType_No) is taken.
 */
public class GameConfig
{
	public enum SDKType
	{
		SDKType_No,
		SDKType_YouShu,
		HuaWei,
		Migu,
		MM,
		PC,
		UNKOWN,
		Standalone,
		NULL,
		Debug
	}

	public static SDKType SDK = SDKType.MM;
}

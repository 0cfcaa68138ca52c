/*
 * Stand-in for the device plugins: the Unicom and Telecom carriers' pay plugins and the local push
 * service. It keeps what it is given (the last scheduled push) and prints it.
 */
using UnityEngine;

public class PluginMgr
{
	public static bool unicomPayInited;
	public static bool telecomPayInited;
	public static int pauses;

	public static string pushTitle;
	public static string pushTicker;
	public static string pushText;
	public static long pushDelayMs = -1;

	public static void initUnicomPayPlugin()
	{
		unicomPayInited = true;
		Debug.Log("PluginMgr stand-in: Unicom pay plugin");
	}

	public static void initTelecomPayPlugin()
	{
		telecomPayInited = true;
		Debug.Log("PluginMgr stand-in: Telecom pay plugin");
	}

	public static void onPause()
	{
		pauses++;
		Debug.Log("PluginMgr stand-in: onPause");
	}

	public static void startPush(string title, string ticker, string text, long delayMs)
	{
		pushTitle = title;
		pushTicker = ticker;
		pushText = text;
		pushDelayMs = delayMs;
		Debug.Log("PluginMgr stand-in: push \"" + text + "\" in " + delayMs + " ms");
	}
}

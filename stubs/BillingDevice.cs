/*
 * Stand-in for the carriers' billing SDKs' device side (the native pay screens and trade queries of
 * the HuaWei, Migu and MM SDKs that BaseSDK's subclasses talk to). It takes each request and answers
 * it on a later frame by GameObject name and method name, as UnitySendMessage does: a pay with
 * "code;tradeNo", a query with "code;index" (code BaseSDK.SUCCESS or BaseSDK.FAILED).
 * It ALWAYS answers unpaid. AnswerPaid is for tests only: nothing outside the tests may set it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BillingDevice : MonoBehaviour
{
	// TESTS ONLY: the pay screen is paid, and a query for a trade this device never saw says paid.
	// Nothing outside the tests may set it.
	public static bool AnswerPaid;

	private static readonly Dictionary<string, bool> trades = new Dictionary<string, bool>();
	private static readonly List<string[]> outbox = new List<string[]>();
	private static BillingDevice host;
	private static int count;

	public static void Init(string sdk, string target, string method)
	{
		Debug.Log("BillingDevice " + sdk + ": init");
		Send(target, method, BaseSDK.SUCCESS);
	}

	// The pay screen for one product; returns its trade number.
	public static string Pay(string sdk, string price, string productName, string payCode, string target, string method)
	{
		string tradeNo = sdk + DateTime.Now.ToString("yyyyMMddHHmmssfff") + (++count);
		bool paid = AnswerPaid;
		trades[tradeNo] = paid;
		Debug.Log("BillingDevice " + sdk + ": pay " + productName + " (" + price + ", " + payCode + ") trade " + tradeNo + (paid ? " paid" : " not paid"));
		Send(target, method, (paid ? BaseSDK.SUCCESS : BaseSDK.FAILED) + ";" + tradeNo);
		return tradeNo;
	}

	public static void Query(string sdk, string tradeNo, string index, string target, string method)
	{
		bool paid;
		if (!trades.TryGetValue(tradeNo ?? string.Empty, out paid))
		{
			paid = AnswerPaid;
		}
		Send(target, method, (paid ? BaseSDK.SUCCESS : BaseSDK.FAILED) + ";" + index);
	}

	// The receipt: true only for a trade this device answered paid.
	public static bool IsPaid(string tradeNo)
	{
		bool paid;
		return tradeNo != null && trades.TryGetValue(tradeNo, out paid) && paid;
	}

	// The SDK's own exit screen, confirmed.
	public static void Exit(string sdk)
	{
		Debug.Log("BillingDevice " + sdk + ": exit screen, quit");
		Application.Quit();
	}

	public static void Release(string sdk, string target, string method)
	{
		Debug.Log("BillingDevice " + sdk + ": released");
		Send(target, method, BaseSDK.SUCCESS);
	}

	public static void Notify(string sdk, string what)
	{
		Debug.Log("BillingDevice " + sdk + ": " + what);
	}

	// Queues message for method on the active object named target; Update delivers it.
	public static void Send(string target, string method, string message)
	{
		if (host == null || GameObject.Find("BillingDevice") != host.gameObject)
		{
			outbox.Clear();
			GameObject go = new GameObject("BillingDevice");
			DontDestroyOnLoad(go);
			host = go.AddComponent<BillingDevice>();
		}
		outbox.Add(new string[] { target, method, message });
	}

	public virtual void Update()
	{
		string[][] now = outbox.ToArray();
		outbox.Clear();
		foreach (string[] m in now)
		{
			GameObject go = GameObject.Find(m[0]);
			if (go == null)
			{
				Debug.Log("BillingDevice: no active object " + m[0] + " for " + m[1] + "(" + m[2] + ")");
			}
			else
			{
				go.SendMessage(m[1], m[2]);
			}
		}
	}
}

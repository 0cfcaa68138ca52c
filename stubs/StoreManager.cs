/*
 * Stand-in for the app store's in-app purchase plugin (iOS only in this game). It sells nothing:
 * it keeps the product loads it is asked for and prints them. Its events are never raised.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreManager
{
	private static StoreManager _Instance;

	public static List<int> productLoads = new List<int>();

	public ProductsFetched productsFetchedEvent;
	public ProductsFetchFailed productsFetchFailedEvent;
	public PurchaseSuccessful purchaseSuccessfulEvent;
	public PurchaseFailed purchaseFailedEvent;
	public RestoreSuccessful restoreSuccessfulEvent;

	public static StoreManager GetInstance()
	{
		if (_Instance == null)
		{
			_Instance = new StoreManager();
		}
		return _Instance;
	}

	public static void LoadProducts(int which)
	{
		productLoads.Add(which);
		Debug.Log("StoreManager stand-in: LoadProducts(" + which + ")");
	}
}

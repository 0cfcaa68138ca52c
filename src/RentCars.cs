/*
 * Caches the GameGod and GobalData singletons on Start. Nothing else here reads them.
 */
using System;
using UnityEngine;

[Serializable]
public class RentCars : MonoBehaviour
{
	private GameGod ggod;

	private GobalData gdata;

	public virtual void Start()
	{
		this.ggod = GameGod.instance;
		this.gdata = GobalData.Instance;
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}

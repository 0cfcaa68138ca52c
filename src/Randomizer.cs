/*
 * Picks random item indices while keeping a chosen index from repeating too soon. Each item has a
 * counter, and only items whose counter reaches repetitionInterval can be chosen. The lifeID
 * constructor mirrors the counters into EncryptedPlayerPrefs so the spacing carries over between
 * sessions.
 */
using System;
using UnityEngine;

[Serializable]
public class Randomizer
{
	public bool forLife;

	public string forLifeID;

	public int[] itemsUse;

	private int numberOfItems;

	public int repetitionInterval;

	private int intervalDif;

	private int thisInt;

	private int chosen;

	private int counter;

	/// <summary>
	/// Every counter starts at the interval, so all items can be chosen on the first call.
	/// </summary>
	public Randomizer(int numberItems, int interval)
	{
		this.numberOfItems = numberItems;
		this.itemsUse = new int[this.numberOfItems];
		this.repetitionInterval = interval;
		this.thisInt = 0;
		for (; this.thisInt < this.numberOfItems; this.thisInt++)
		{
			this.itemsUse[this.thisInt] = this.repetitionInterval;
		}
	}

	public Randomizer(int numberItems, int interval, string lifeID)
	{
		this.forLife = true;
		this.forLifeID = lifeID;
		// Existing saved data is detected by the key for index 1.
		if (EncryptedPlayerPrefs.HasKey(lifeID + 1))
		{
			// When the interval has changed since it was saved, every stored counter is shifted by
			// the difference. For example, saved Max 3 and new interval 5 gives a shift of 2, so a
			// counter of 3 becomes 5 and stays eligible. When the interval is unchanged,
			// intervalDif stays 0.
			if (EncryptedPlayerPrefs.GetInt(lifeID + "Max") != interval)
			{
				this.intervalDif = interval - EncryptedPlayerPrefs.GetInt(lifeID + "Max");
				EncryptedPlayerPrefs.SetInt(lifeID + "Max", interval);
			}
			this.numberOfItems = numberItems;
			this.itemsUse = new int[this.numberOfItems];
			this.repetitionInterval = interval;
			this.thisInt = 0;
			while (this.thisInt < this.numberOfItems)
			{
				EncryptedPlayerPrefs.SetInt(lifeID + this.thisInt, EncryptedPlayerPrefs.GetInt(lifeID + this.thisInt) + this.intervalDif);
				this.itemsUse[this.thisInt] = EncryptedPlayerPrefs.GetInt(lifeID + this.thisInt);
				this.thisInt++;
			}
		}
		else
		{
			EncryptedPlayerPrefs.SetInt(lifeID + "Max", interval);
			this.numberOfItems = numberItems;
			this.itemsUse = new int[this.numberOfItems];
			this.repetitionInterval = interval;
			this.thisInt = 0;
			while (this.thisInt < this.numberOfItems)
			{
				EncryptedPlayerPrefs.SetInt(lifeID + this.thisInt, interval);
				this.itemsUse[this.thisInt] = interval;
				this.thisInt++;
			}
		}
	}

	public virtual int Randomize()
	{
		this.chosen = -1;
		this.counter = 0;
		// Makes up to 1000 random tries. If no item is eligible, the method returns -1, but all
		// counters are still advanced.
		while (this.chosen == -1 && this.counter < 1000)
		{
			this.thisInt = UnityEngine.Random.Range(0, this.numberOfItems);
			if (this.itemsUse[this.thisInt] >= this.repetitionInterval)
			{
				this.chosen = this.thisInt;
				// The chosen item is set to -1 so the increment below brings it to 0. With
				// interval 3 it can't be picked again on the next 3 calls.
				this.itemsUse[this.thisInt] = -1;
				if (this.forLife)
				{
					EncryptedPlayerPrefs.SetInt(this.forLifeID + this.thisInt, this.itemsUse[this.thisInt]);
				}
			}
			this.counter++;
		}
		this.thisInt = 0;
		while (this.thisInt < this.numberOfItems)
		{
			this.itemsUse[this.thisInt] = this.itemsUse[this.thisInt] + 1;
			if (this.forLife)
			{
				EncryptedPlayerPrefs.SetInt(this.forLifeID + this.thisInt, this.itemsUse[this.thisInt]);
			}
			this.thisInt++;
		}
		return this.chosen;
	}
}

/*
 * Keeps the player's stamina (gameHp), capped at initHp, which refills one point every costTime
 * seconds. Also keeps a counter and one-time purchase flags, all stored through
 * EncryptedPlayerPrefs. Start makes the first instance the shared Instance and credits stamina
 * earned while the app was closed, using the saved lastSysTime. Update then keeps the countdown
 * running in real time. Other components read gameHp and gameHpCoverTime for display and call
 * costHp, useRC and the purchase methods, each of which saves its change at once.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GobalData : MonoBehaviour
{
	/// <summary>
	/// Seconds needed to regain one stamina point, and the value the countdown restarts from.
	/// </summary>
	private float costTime; //= 1800;

	/// <summary>
	/// Stamina cap, and the value given on the first run.
	/// </summary>
	private int initHp; //= 10;

	/// <summary>
	/// Seconds left until Update next saves stamina and the countdown.
	/// </summary>
	private int intervalTime; //= 5;

	public int gameHp; //= 0;

	/// <summary>
	/// Seconds left until the next point; set to 0 when stamina is clamped at the cap.
	/// </summary>
	public float gameHpCoverTime; //= 0;

	/// <summary>
	/// Real-time stamp of the last counting Update, used to measure the seconds that passed between
	/// frames.
	/// </summary>
	public float gameTimeCount; //= 0;

	private float currentTime; //= 0;

	public int rcCounts; //= 0;

	private bool hasBuyXs; //= false;

	private bool hasBuyDoubleCoins; //= false;

	public bool isBuyingSth; //= false;

	private bool isFirstEnterGame; //= true;

	private bool hasHitThePlante; //= false;

	[NonSerialized]
	public static GobalData Instance; //= null;

	/// <summary>
	/// When false, Update stops the countdown entirely.
	/// </summary>
	public bool canCalculateHp; //= true;

	public GobalData()
	{
		costTime = 1800;
		initHp = 10;
		intervalTime = 5;
		canCalculateHp = true;
	}

	public virtual void Start()
	{
		// The first copy to start becomes Instance. Later copies destroy their own game object,
		// but the rest of Start still runs for them in this frame.
		if (Instance == null)
		{
			Instance = this;
		}
		else
		{
			if (this != Instance)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		canCalculateHp = true;
		gameHp = EncryptedPlayerPrefs.GetInt("gameHp", -1);
		int lastTime;
		int currentTime;
		int hpFromTime;
		// A stored value of -1 means no saved stamina, so the first run starts full with a fresh
		// timestamp.
		if (gameHp == -1)
		{
			gameHp = initHp;
			gameHpCoverTime = costTime;
			EncryptedPlayerPrefs.SetInt("gameHp", gameHp);
			// Timestamps are whole seconds (ticks divided by 10,000,000) counted from a fixed tick
			// offset and truncated to int.
			lastTime = unchecked((int)((DateTime.Now.Ticks - 635241312000000000) / 10000000));
			EncryptedPlayerPrefs.SetInt("lastSysTime", lastTime);
		}
		else
		{
			currentTime = unchecked((int)((DateTime.Now.Ticks - 635241312000000000) / 10000000));
			lastTime = EncryptedPlayerPrefs.GetInt("lastSysTime", -1);
			// A clock set backwards is treated as no time having passed.
			if (currentTime < lastTime)
			{
				currentTime = lastTime;
			}
			// Each full 1800 seconds since lastSysTime adds one point. For example, 4000 seconds
			// gives 2 points and a remainder of 400, so the countdown shows 1800 - 400 = 1400.
			hpFromTime = (currentTime - lastTime) / 1800;
			if (hpFromTime > 0)
			{
				// lastSysTime moves on by the points granted, keeping the part of the next one already
				// earned; otherwise the old stamp stays, so short absences keep adding up.
				EncryptedPlayerPrefs.SetInt("lastSysTime", currentTime - (currentTime - lastTime) % 1800);
			}
			gameHpCoverTime = (currentTime - lastTime) % 1800;
			gameHpCoverTime = 1800 - gameHpCoverTime;
			gameHp += hpFromTime;
			// Clamped at the cap, and a full store has no countdown.
			if (gameHp > initHp)
			{
				gameHp = initHp;
				gameHpCoverTime = 0;
			}
			EncryptedPlayerPrefs.SetInt("gameHp", gameHp);
		}
		gameTimeCount = Time.realtimeSinceStartup;
		// rcCounts, like the flags below, uses -1 to mean the key was never saved.
		rcCounts = EncryptedPlayerPrefs.GetInt("rcCounts", -1);
		if (rcCounts == -1)
		{
			rcCounts = 0;
			EncryptedPlayerPrefs.SetInt("rcCounts", rcCounts);
		}
		if (EncryptedPlayerPrefs.GetInt("hasBuyXs", -1) == -1)
		{
			hasBuyXs = false;
		}
		else
		{
			hasBuyXs = true;
		}
		if (EncryptedPlayerPrefs.GetInt("isFirstEnterGame", -1) == -1)
		{
			EncryptedPlayerPrefs.SetInt("isFirstEnterGame", 1);
		}
		// isFirstEnterGame follows the isFEG key that finishFEG writes, not the isFirstEnterGame
		// key set just above.
		if (EncryptedPlayerPrefs.GetInt("isFEG", -1) == -1)
		{
			isFirstEnterGame = true;
		}
		else
		{
			isFirstEnterGame = false;
		}
		if (EncryptedPlayerPrefs.GetInt("hasHitThePlante", -1) == -1)
		{
			hasHitThePlante = false;
		}
		else
		{
			hasHitThePlante = true;
		}
		// Kept across scene loads, so the countdown and counters survive level changes.
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		PluginMgr.initUnicomPayPlugin();
		PluginMgr.initTelecomPayPlugin();
	}

	public virtual void Update()
	{
		if (!canCalculateHp)
		{
			return;
		}
		// Counts down only while below the cap, subtracting the real time since the last frame
		// from both the countdown and the save interval.
		if (gameHp < initHp)
		{
			gameHpCoverTime -= Time.realtimeSinceStartup - gameTimeCount;
			intervalTime = (int)(intervalTime - (Time.realtimeSinceStartup - gameTimeCount));
			// Saves roughly every 5 seconds rather than every frame.
			if (intervalTime <= 0)
			{
				EncryptedPlayerPrefs.SetInt("gameHp", gameHp);
				EncryptedPlayerPrefs.SetInt("gameHpCoverTime", (int)gameHpCoverTime);
				intervalTime = 5;
			}
			gameTimeCount = Time.realtimeSinceStartup;
			// When the countdown runs out, one point is added and the countdown restarts at
			// costTime; any overshoot below zero is dropped.
			if (gameHpCoverTime <= 0)
			{
				gameHpCoverTime = costTime;
				gameHp++;
				EncryptedPlayerPrefs.SetInt("gameHp", gameHp);
				int lastTime = unchecked((int)((DateTime.Now.Ticks - 635241312000000000) / 10000000));
				EncryptedPlayerPrefs.SetInt("lastSysTime", lastTime);
			}
		}
	}

	public virtual bool getHHTP()
	{
		return hasHitThePlante;
	}

	public virtual void setHHTP(bool hhtp)
	{
		hasHitThePlante = hhtp;
		EncryptedPlayerPrefs.SetInt("hasHitThePlante", 1);
	}

	/// <summary>
	/// Grants 2 rcCounts and returns true only on the first call. The isFEG key keeps it from
	/// running again on later launches.
	/// </summary>
	public virtual bool finishFEG()
	{
		Debug.Log("GobalData-------------------finishFEG() --isFirstEnterGame==" + isFirstEnterGame);
		if (!isFirstEnterGame)
		{
			return false;
		}
		isFirstEnterGame = false;
		rcCounts += 2;
		EncryptedPlayerPrefs.SetInt("rcCounts", rcCounts);
		EncryptedPlayerPrefs.SetInt("isFEG", 1);
		Debug.Log("GobalData-------------------finishFEG() --rcCounts==" + rcCounts);
		return true;
	}

	public virtual int getHasBuyDoubleCoins()
	{
		return EncryptedPlayerPrefs.GetInt("hasBuyDoubleCoins", 0);
	}

	/// <summary>
	/// The guard uses the in-memory flag, which starts false each run, while getHasBuyDoubleCoins
	/// reads the stored key.
	/// </summary>
	public virtual void didBuyDoubleCoins()
	{
		if (hasBuyDoubleCoins)
		{
			return;
		}
		hasBuyDoubleCoins = true;
		EncryptedPlayerPrefs.SetInt("hasBuyDoubleCoins", 1);
	}

	public virtual bool getHasBuyXs()
	{
		return hasBuyXs;
	}

	/// <summary>
	/// The first purchase also grants 5 rcCounts; later calls do nothing.
	/// </summary>
	public virtual void didBuyXs()
	{
		if (hasBuyXs)
		{
			return;
		}
		hasBuyXs = true;
		EncryptedPlayerPrefs.SetInt("hasBuyXs", 1);
		rcCounts += 5;
		EncryptedPlayerPrefs.SetInt("rcCounts", rcCounts);
	}

	/// <summary>
	/// c may be negative. The result is floored at 0, always saved, and the method always returns
	/// true.
	/// </summary>
	public virtual bool addRentCar(int c)
	{
		Debug.Log(RuntimeServices.op_Addition("old rent car = ", rcCounts));
		Debug.Log(RuntimeServices.op_Addition("addRentCar ", c));
		rcCounts += c;
		Debug.Log(RuntimeServices.op_Addition("Current rent car = ", rcCounts));
		if (rcCounts < 0)
		{
			rcCounts = 0;
		}
		EncryptedPlayerPrefs.SetInt("rcCounts", rcCounts);
		return true;
	}

	/// <summary>
	/// Returns false without any change when the count is already 0 or below.
	/// </summary>
	public virtual bool useRC()
	{
		if (rcCounts <= 0)
		{
			return false;
		}
		rcCounts--;
		EncryptedPlayerPrefs.SetInt("rcCounts", rcCounts);
		return true;
	}

	/// <summary>
	/// Spending from a full store starts the countdown at costTime and stamps lastSysTime, so
	/// refill time is measured from the first spend. Returns false when stamina is empty.
	/// </summary>
	public virtual bool costHp()
	{
		if (gameHp <= 0)
		{
			return false;
		}
		if (gameHp == initHp)
		{
			gameHpCoverTime = costTime;
			gameTimeCount = Time.realtimeSinceStartup;
			int lastTime = unchecked((int)((DateTime.Now.Ticks - 635241312000000000) / 10000000));
			EncryptedPlayerPrefs.SetInt("lastSysTime", lastTime);
		}
		gameHp--;
		EncryptedPlayerPrefs.SetInt("gameHp", gameHp);
		return true;
	}

	/// <summary>
	/// Raises stamina to the cap and saves it; the countdown is left as it is.
	/// </summary>
	public virtual void fillFullHp()
	{
		if (gameHp < initHp)
		{
			gameHp = initHp;
		}
		EncryptedPlayerPrefs.SetInt("gameHp", gameHp);
	}

	public virtual bool isEmpty()
	{
		return gameHp <= 0;
	}

	public virtual bool isFullHP()
	{
		if (gameHp < initHp)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Seconds until full: the current countdown plus 1800 for each further missing point. For
	/// example, gameHp 7 with 600 left gives 600 + 2 × 1800 = 4200.
	/// </summary>
	public virtual long getAllLeftTime()
	{
		if (gameHp == 10)
		{
			return 0;
		}
		return unchecked((long)(gameHpCoverTime + (9 - gameHp) * 1800));
	}

	/// <summary>
	/// Formats the countdown as mm:ss with zero padding, so 125.7 becomes 02:05. Minutes are not
	/// capped, so 6000 gives 100:00.
	/// </summary>
	public virtual string getTimeStr()
	{
		int timeMinute = (int)(gameHpCoverTime / 60);
		int timeSecond = (int)(gameHpCoverTime - timeMinute * 60);
		string str = null;
		if (timeMinute < 10)
		{
			str = "0" + timeMinute.ToString();
		}
		else
		{
			str = timeMinute.ToString();
		}
		if (timeSecond < 10)
		{
			str = str + ":0" + timeSecond.ToString();
		}
		else
		{
			str = str + ":" + timeSecond.ToString();
		}
		return str;
	}

	public virtual void Main()
	{
	}
}

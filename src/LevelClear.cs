/*
 * Runs the end-of-run score screen. Start reads the run's chicks, coins and kills from GameGod,
 * works out the total, adds three audio sources and reports the run. Swosh, Chicks, Coins,
 * BadGuys, Total and CheckScore each play a clip and, except Swosh, set a tally, so they can be
 * called as a sequence. Total banks the run's coins and XP. CheckScore then compares the total
 * with the saved best for the current mode, and on a new best it saves and reports it and starts
 * NewBest blinking.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class LevelClear : UnityEngine.MonoBehaviour
{
	public UnityEngine.TextMesh chicksSavedT;
	public UnityEngine.TextMesh coinsPickedT;
	public UnityEngine.TextMesh badGuysDeadT;
	public UnityEngine.TextMesh totalScoreT;
	private int chicksSaved;
	private int coinsPicked;
	private int badGuysDead;
	private int totalScore;
	private int myLastLevel;
	public UnityEngine.AudioClip coinSound;
	public UnityEngine.AudioClip kissSound;
	public UnityEngine.AudioClip squishSound;
	public UnityEngine.AudioClip explosionSound;
	public UnityEngine.AudioClip celebration;
	public UnityEngine.AudioClip moscas;
	public UnityEngine.AudioClip swoshSound;
	public UnityEngine.GameObject levelUp;
	public UnityEngine.TextMesh levelUpText;
	private UnityEngine.AudioSource audioSource;
	private UnityEngine.AudioSource audioSource2;
	private UnityEngine.AudioSource audioSource3;
	private int myBestScore;
	public UnityEngine.GameObject redExclamation;
	private bool running = true;
	private bool newBest;
	public UnityEngine.GameObject confetti;
	public ch xpTools;
	private string saveString;
	private string gcString;
	private GameGod gamegod;
	private bool multiplayer;
	public RecommandMgr randRcmd;
	public FestivalGift FestivalGiftPage;
	public virtual void Start()
	{
		gamegod = GameGod.instance;
		multiplayer = gamegod.multiplayer;
		int myCategory = 0;
		if (multiplayer)
		{
			saveString = "BestScoreCoop";
			gcString = "com.galledex.spacechicks.coop";
			myCategory = 2;
		}
		else
		{
			saveString = "BestScore";
			gcString = "com.galledex.spacechicks.single";
			myCategory = 1;
		}
		// Seeds the mode's best score at 0 so CheckScore has a stored value to beat.
		if (!EncryptedPlayerPrefs.HasKey(saveString))
			EncryptedPlayerPrefs.SetInt(saveString, 0);
		chicksSaved = gamegod.ChicksSaved();
		coinsPicked = gamegod.CoinsPicked();
		badGuysDead = gamegod.BadGuysDead();
		// For example, 3 chicks, 120 coins and 4 kills give 3000 + 120 + 800 = 3920.
		totalScore = (chicksSaved * 1000) + coinsPicked + (badGuysDead * 200);
		// Separate sources let clips overlap. BadGuys and Total stop their source first, cutting
		// off the clip played on it earlier.
		audioSource = (UnityEngine.AudioSource)gameObject.AddComponent(typeof(UnityEngine.AudioSource));
		audioSource2 = (UnityEngine.AudioSource)gameObject.AddComponent(typeof(UnityEngine.AudioSource));
		audioSource3 = (UnityEngine.AudioSource)gameObject.AddComponent(typeof(UnityEngine.AudioSource));
		gamegod.ReportEvent(1, totalScore, myCategory);
		randRcmd.randRcmds();
		FestivalGiftPage.ShowView();
	}
	public virtual void Swosh()
	{
		audioSource3.clip = swoshSound;
		audioSource3.Play();
	}
	public virtual void Chicks()
	{
		audioSource.clip = kissSound;
		audioSource.Play();
		chicksSavedT.text = string.Empty + chicksSaved;
		if (chicksSaved == 0)
			gamegod.ReportEvent(888, 1, 0);
	}
	public virtual void Coins()
	{
		audioSource2.clip = coinSound;
		audioSource2.Play();
		coinsPickedT.text = string.Empty + coinsPicked;
	}
	public virtual void BadGuys()
	{
		audioSource.Stop();
		audioSource.clip = squishSound;
		audioSource.Play();
		badGuysDeadT.text = string.Empty + badGuysDead;
	}
	public virtual void Total()
	{
		GameCenterSingleton.Instance.SendAllAchievements();
		audioSource2.Stop();
		audioSource2.clip = explosionSound;
		audioSource2.Play();
		totalScoreT.text = string.Empty + totalScore;
		// This is read before XP is raised below, so it holds the level from before this run's
		// total.
		myLastLevel = xpTools.ScoreToLevel(EncryptedPlayerPrefs.GetInt("XP"));
		EncryptedPlayerPrefs.SetInt("MyMoney", EncryptedPlayerPrefs.GetInt("MyMoney") + coinsPicked);
		EncryptedPlayerPrefs.SetInt("XP", EncryptedPlayerPrefs.GetInt("XP") + totalScore);
		// The thresholds are tested from the highest down, so only the top bracket reached is
		// reported. For example, 20000 reports 4, and 10023 or less reports nothing.
		if (totalScore > 55989)
			gamegod.ReportEvent(999, 6, 0);
		else if (totalScore > 31500)
			gamegod.ReportEvent(999, 5, 0);
		else if (totalScore > 15112)
			gamegod.ReportEvent(999, 4, 0);
		else if (totalScore > 10023)
			gamegod.ReportEvent(999, 3, 0);
	}
	public virtual void CheckScore()
	{
		// The test is strictly greater, so equalling the best plays the other clip and saves
		// nothing.
		if (totalScore > EncryptedPlayerPrefs.GetInt(saveString))
		{
			audioSource3.clip = celebration;
			audioSource3.Play();
			confetti.SetActiveRecursively(true);
			EncryptedPlayerPrefs.SetInt(saveString, totalScore);
			EncryptedPlayerPrefs.SetInt("hasNewScore", 1);
			EncryptedPlayerPrefs.SetInt("shouldPostScore", 1);
			// The total is reported under the mode's id, then under both ids. This leaves
			// saveString and gcString holding the single-player keys.
			GameCenterSingleton.Instance.ReportScore(totalScore, gcString);
			saveString = "BestScoreCoop";
			gcString = "com.galledex.spacechicks.coop";
			GameCenterSingleton.Instance.ReportScore(totalScore, gcString);
			saveString = "BestScore";
			gcString = "com.galledex.spacechicks.single";
			GameCenterSingleton.Instance.ReportScore(totalScore, gcString);
			StartCoroutine_Auto(NewBest());
		}
		else
		{
			audioSource3.clip = moscas;
			audioSource3.Play();
		}
		gamegod.ActivateMenu(2);
		// The exclamation mark is shown once the banked money reaches the stored lowestPrice.
		if (EncryptedPlayerPrefs.GetInt("MyMoney") >= EncryptedPlayerPrefs.GetInt("lowestPrice"))
			redExclamation.active = true;
	}
	/// <summary>
	/// The total and a row of exclamation marks take turns on the score text every 1.5 seconds, for
	/// as long as running stays true.
	/// </summary>
	public virtual IEnumerator NewBest()
	{
		float timer = 0f;
		while (running)
		{
			timer = UnityEngine.Time.time;
			if (newBest)
			{
				totalScoreT.text = "! ! ! ! ! !";
				newBest = false;
			}
			else
			{
				totalScoreT.text = string.Empty + totalScore;
				newBest = true;
			}
			// This polls Time.time once per frame until 1.5 seconds have passed since the last
			// swap.
			while (UnityEngine.Time.time - timer < 1.5f)
				yield return null;
		}
	}
	// Script generated by UnityScript.
	public virtual void Main()
	{
	}
}

/*
 * Drives the title and main menu scene. On wake it restores the saved audio settings, best scores
 * and XP bar. Each frame it turns a tap or left click into a raycast from the GUI camera and
 * passes the name of the object hit to the MenuActions coroutine. MenuActions first handles
 * buttons that work on any screen, such as the audio toggles, store, purchase dialogs and quit. It
 * then handles buttons tied to currentMenu, which moves from the logo screen to the play menu. The
 * shared controlsAvailable flag is cleared while a button's animation and delay run, so taps in
 * that window are dropped.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class MainMenu : MonoBehaviour
{
	
	public Material skyNebula1;
	public Material skyNebula2;
	private RaycastHit hit;
	/// <summary>
	/// While true, Update ignores all input and skips WorldFunctions; Block sets it and Unblock
	/// clears it.
	/// </summary>
	private bool blocked = false;
	/// <summary>
	/// Set in Start to true on iPhone and Android, where the first touch is read instead of the
	/// mouse.
	/// </summary>
	private bool iControls = false;
	private Touch touch1;
	private Ray ray;
	private Vector2 inputPos;
	public GameObject rateThisApp;
	public Camera guiCamera;
	private float thisFloat;
	private int thisInt;
	private bool crossLixo = false;
	private bool protection;
	public GameObject playerShadow;
	public AudioSource audioSource;
	public bool soundOff = false;
	public MeshRenderer soundOffIcon;
	public bool musicOff = false;
	public MeshRenderer musicOffIcon;
	public MeshRenderer logoMenu;
	public MeshRenderer touchToBegin;
	public GameObject menuStats;
	public GameObject rightMenu;
	public GameObject leftMenu;
	public GameObject xpBar;
	public GameObject menu1;
	public GameObject menu2;
	public Transform planet;
	public Transform planetArt;
	public OpenClikManager openClik;
	private ShadowGod shadowGod;
	private float timer;
	private bool released;
	private bool clicked;
	/// <summary>
	/// Compared against logoscreen, playMenu and continueMenu in MenuActions; it starts at 0, the
	/// logo screen.
	/// </summary>
	private int currentMenu;
	private int logoscreen = 0;
	private int playMenu = 1;
	private int continueMenu = 2;
	public GameObject currentButton;
	public TextMesh best;
	public TextMesh coopbest;
	public TextMesh myLevel;
	public TextMesh nextLevel;
	public GameObject redExclamation;
	public GameObject redFriendExclamation;
	private float calculations;
	private float thisLevel;
	private int myScore;
	public Transform bar;
	public ch xpTools;
	public Transform logo;
	public Transform playerc;
	public bool waitForRate = false;
	/// <summary>
	/// Input gate shared by every MenuActions run. It is cleared for a button's delay and restored
	/// afterwards, and any run that starts while it is false exits at once.
	/// </summary>
	public bool controlsAvailable;
	public AudioClip buttonTap;
	private AudioSource tapSource;
	public PromotionalOffer promotion;
	public GameObject oldUserGift;
	public bool isQuit;
	public HPDlg hpDlg;
	private bool buyAndPlay = false;
	private bool tplayer2 = false;
	/// <summary>
	/// Records which dialog was opened: 0 for the HP dialog, 1 for xsLibao and 2 for TimeLimitYH.
	/// </summary>
	private int comfirmType;
	public GameObject quitDlg;
	
	public virtual void Awake()
	{
		if (EncryptedPlayerPrefs.GetInt("musicOff") == 1) {
			musicOff = true;
			musicOffIcon.enabled = true;
			audioSource.mute = true;
		}
		
		// A separate source for the button tap, so clicks play without touching the music source
		// in audioSource.
		tapSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		tapSource.clip = buttonTap;
		tapSource.volume = 0.7f;
		// When no score was ever saved, the best-score labels keep the text they have in the
		// scene.
		if (EncryptedPlayerPrefs.HasKey("BestScore")) {
			best.text = string.Empty + EncryptedPlayerPrefs.GetInt("BestScore");
		}
		if (EncryptedPlayerPrefs.HasKey("BestScoreCoop")) {
			coopbest.text = string.Empty + EncryptedPlayerPrefs.GetInt("BestScoreCoop");
		}
		// The shadow's run clip plays at 1.6 times speed and starts halfway through its length.
		playerShadow.animation["run"].speed = 1.6f;
		playerShadow.animation["run"].time = playerShadow.animation["run"].length / 2;
		Application.targetFrameRate = 60;
		// XP is turned into a level through xpTools. The level is saved as heroLevel, and the
		// labels show its title and the next level's title.
		myScore = EncryptedPlayerPrefs.GetInt("XP");
		thisLevel = xpTools.ScoreToLevel(myScore);
		EncryptedPlayerPrefs.SetInt("heroLevel", (int)thisLevel);
		myLevel.text = xpTools.LevelToTitle((int)thisLevel);
		nextLevel.text = xpTools.LevelToTitle((int)(thisLevel + 1));
		// Fraction of the way from the current level's score threshold to the next level's
		// threshold, used as the bar's x scale.
		calculations = (myScore - xpTools.LevelToScore((int)thisLevel)) / (xpTools.LevelToScore((int)(thisLevel + 1)) - xpTools.LevelToScore((int)thisLevel));
		// The negated test also catches NaN, because every comparison with NaN is false. The bar
		// scale therefore never ends up below 0.01 or invalid.
		if (!(calculations >= 0.01f)) {
			calculations = 0.01f;
		}
		Vector3 localScale = bar.localScale;
		localScale.x = calculations;
		bar.localScale = localScale;
		// The red marker shows when saved money reaches the stored lowestPrice.
		if (EncryptedPlayerPrefs.GetInt("MyMoney") >= EncryptedPlayerPrefs.GetInt("lowestPrice")) {
			redExclamation.active = true;
		}
		// The friend marker shows once, because the flag is cleared as soon as it is read.
		if (EncryptedPlayerPrefs.GetInt("hasNewScore") == 1) {
			redFriendExclamation.active = true;
			EncryptedPlayerPrefs.SetInt("hasNewScore", 0);
		}
		buyAndPlay = false;
	}
	
	public virtual void Start()
	{
		controlsAvailable = true;
		if ((Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.Android)) {
			iControls = true;
		}
		// Looked up once here; the scene-changing buttons and StartGame call NukeFinal on it
		// before loading.
		shadowGod = (ShadowGod)FindObjectOfType(typeof(ShadowGod));
		blocked = false;
		// This runs after Awake has set musicOff. ShutUp reads that flag, so if music was off it
		// stays muted while everything else is silenced.
		if (EncryptedPlayerPrefs.GetInt("soundOff") == 1) {
			soundOff = true;
			soundOffIcon.enabled = true;
			ShutUp();
		}
	}

	#region Update
	
	public virtual void Update()
	{
		// GetKey is true on every frame the key is held, so the quit dialog is activated again on
		// each of those frames.
		if (Input.GetKey(KeyCode.Escape)) {
			isQuit = true;
		}
		if (isQuit) {
			isQuit = false;
			controlsAvailable = true;
			quitDlg.SetActiveRecursively(true);
		}
		// The art transform copies the planet's position every frame.
		planetArt.position = planet.position;
		if (!blocked) {
			clicked = false;
			released = false;
			if (iControls) {
				// Only touch 0 counts, and only in its Began phase, so a held finger or a second
				// finger triggers nothing.
				if (Input.touchCount > 0) {
					if (Input.GetTouch(0).phase == TouchPhase.Began) {
						clicked = true;
						touch1 = Input.GetTouch(0);
						inputPos = touch1.position;
					}
				}
			}
			else {
				if (Input.GetMouseButtonDown(0)) {
					clicked = true;
					inputPos = Input.mousePosition;
				}
			}
			// Handles at most one interaction per frame.
			if (clicked) {
				Interact();
			}
			WorldFunctions();
			if (currentMenu == logoscreen) {
			}
		}
	}
	
	#endregion

	#region Methods
	
	public virtual void Interact()
	{
		ray = guiCamera.ScreenPointToRay(inputPos);
		// Only colliders on the masked layers within 10 units of the GUI camera count, and the
		// name of the object hit becomes the action key. A miss sends "nothing", which on the logo
		// screen opens the main menu.
		if (Physics.Raycast(ray, out hit, 10f, 268435456)) {
			currentButton = hit.transform.gameObject;
			StartCoroutine_Auto(MenuActions(currentButton.name));
		}
		else {
			StartCoroutine_Auto(MenuActions("nothing"));
		}
	}
	
	/// <summary>
	/// Resumes input and sets the menu state that later taps are judged against.
	/// </summary>
	public virtual void Unblock(int i)
	{
		currentMenu = i;
		blocked = false;
	}
	
	public virtual void Block()
	{
		blocked = true;
	}
	
	/// <summary>
	/// Called on every unblocked frame after input handling; its body is empty here.
	/// </summary>
	public virtual void WorldFunctions()
	{
	}
	
	/// <summary>
	/// Returns the fractional part by truncating toward zero: 2.75 gives 0.75, and -1.25 gives
	/// -0.25 because (int)-1.25 is -1. The integer part is left in thisInt.
	/// </summary>
	public virtual float OffsetControl(float f)
	{
		thisInt = (int)f;
		f -= thisInt;
		return f;
	}
	
	public virtual IEnumerator MenuActions(string i)
	{
		if (!controlsAvailable) {
			yield break;
		}
		Debug.Log("hit:" + i);
		// Each button case plays the press animation, plays the tap sound unless GameGod's
		// soundOff is set, clears controlsAvailable, waits, restores it, then acts. Cases ending
		// in yield break skip the menu section below. Cases ending in break reach it, but none of
		// their names is tested there, so nothing more happens.
		switch (i) {
		case "Music":
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			// Time.time is scaled game time, so this delay stretches or stalls with
			// Time.timeScale.
			timer = Time.time;
			while (Time.time - timer < 0.8f) {
				yield return null;
			}
			controlsAvailable = true;
			// The mute state, saved preference, icon and flag change together, so Awake restores
			// the same state on the next launch.
			if (!musicOff) {
				audioSource.mute = true;
				EncryptedPlayerPrefs.SetInt("musicOff", 1);
				musicOffIcon.enabled = true;
				musicOff = true;
			}
			else {
				audioSource.mute = false;
				EncryptedPlayerPrefs.SetInt("musicOff", 0);
				musicOffIcon.enabled = false;
				musicOff = false;
			}
			break;
		case "Sound":
			currentButton.animation.Play();
			controlsAvailable = false;
			timer = Time.time;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			while (Time.time - timer < 0.8f) {
				yield return null;
			}
			controlsAvailable = true;
			// ShutUp mutes every source but leaves the music as musicOff says, so the sound and
			// music toggles stay independent.
			if (!soundOff) {
				ShutUp();
				EncryptedPlayerPrefs.SetInt("soundOff", 1);
				soundOffIcon.enabled = true;
				soundOff = true;
			}
			else {
				UnShutUp();
				EncryptedPlayerPrefs.SetInt("soundOff", 0);
				soundOffIcon.enabled = false;
				soundOff = false;
			}
			break;
		case "Friends":
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			timer = Time.time;
			while (Time.time - timer < 0.8f) {
				yield return null;
			}
			controlsAvailable = true;
			// Clears shadows and hides openClik, then saves NextMenu 7 before loading scene index
			// 5. Store does the same with NextMenu 3.
			shadowGod.NukeFinal();
			openClik.Hide();
			EncryptedPlayerPrefs.SetInt("NextMenu", 7);
			Application.LoadLevel(5);
			break;
		case "Gamecenter":
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			timer = Time.time;
			while (Time.time - timer < 0.8f) {
				yield return null;
			}
			controlsAvailable = true;
			GameCenterSingleton.Instance.ShowLeaderboardUI();
			break;
		case "Achievements":
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			timer = Time.time;
			while (Time.time - timer < 0.8f) {
				yield return null;
			}
			controlsAvailable = true;
			GameCenterSingleton.Instance.ShowAchievementUI();
			break;
		case "Store":
			EventsManager.LogEvent("EnteredStore");
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			timer = Time.time;
			while (Time.time - timer < 0.8f) {
				yield return null;
			}
			controlsAvailable = true;
			shadowGod.NukeFinal();
			EncryptedPlayerPrefs.SetInt("NextMenu", 3);
			Application.LoadLevel(5);
			break;
		case "buyHp":
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			timer = Time.time;
			// Uses a shorter 0.2 s delay than the usual 0.8 s before opening the HP dialog.
			while (Time.time - timer < 0.2f) {
				yield return null;
			}
			controlsAvailable = true;
			comfirmType = 0;
			hpDlg.show();
			buyAndPlay = false;
			break;
		case "HPYes":
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			timer = Time.time;
			while (Time.time - timer < 0.8f) {
				yield return null;
			}
			hpDlg.hide();
			hpDlg.Pay();
			buyAndPlay = true;
			// Controls stay locked until GobalData reports that no purchase is in progress, so no
			// other tap can act during a purchase.
			while (GobalData.Instance.isBuyingSth) {
				yield return null;
			}
			controlsAvailable = true;
			yield break;
		case "HPNo":
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			timer = Time.time;
			while (Time.time - timer < 0.8f) {
				yield return null;
			}
			controlsAvailable = true;
			hpDlg.hide();
			yield break;
		case "FestivalGift": {
			Debug.Log("Click FestivalGift");
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			// realtimeSinceStartup ignores timeScale, so the festival delays still run if game
			// time is paused.
			timer = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup - timer < 0.6f) {
				yield return null;
			}
			controlsAvailable = true;
			// The FestivalGift component must be on the tapped object itself, because the call
			// that follows uses it without a null check.
			FestivalGift festivalScript = (FestivalGift)currentButton.GetComponent(typeof(FestivalGift));
			festivalScript.ShowView();
			yield break;
		}
		case "FestivalYes": {
			Debug.Log("click FestivalYes");
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			timer = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup - timer < 0.6f) {
				yield return null;
			}
			controlsAvailable = true;
			FestivalGift festivalScriptYes = (FestivalGift)currentButton.GetComponent(typeof(FestivalGift));
			festivalScriptYes.Pay();
			yield break;
		}
		case "FestivalNo": {
			Debug.Log("Click FestivalNo");
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			timer = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup - timer < 0.6f) {
				yield return null;
			}
			controlsAvailable = true;
			FestivalGift festivalScriptNo = (FestivalGift)currentButton.GetComponent(typeof(FestivalGift));
			festivalScriptNo.CloseView();
			yield break;
		}
		case "FestivalGiftConfirm":
			Debug.Log("节日礼包购买结果确认");
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			timer = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup - timer < 0.6f) {
				yield return null;
			}
			controlsAvailable = true;
			// Hides the tapped button's parent and everything under it.
			currentButton.transform.parent.gameObject.SetActiveRecursively(false);
			yield break;
		case "xsLibao": {
			Debug.Log("CLick NewHand");
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			timer = Time.time;
			while (Time.time - timer < 0.9f) {
				yield return null;
			}
			controlsAvailable = true;
			comfirmType = 1;
			XSlibaoDlg xslb = (XSlibaoDlg)currentButton.GetComponent(typeof(XSlibaoDlg));
			xslb.ShowView();
			yield break;
		}
		case "XSLBYes": {
			Debug.Log("In MainMenu xslbYes");
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			timer = Time.time;
			while (Time.time - timer < 0.8f) {
				yield return null;
			}
			controlsAvailable = true;
			XSlibaoDlg xslbYes = (XSlibaoDlg)currentButton.GetComponent(typeof(XSlibaoDlg));
			xslbYes.Pay();
			break;
		}
		case "XSLBNo": {
			Debug.Log("In MainMenu xslbNo");
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			timer = Time.time;
			while (Time.time - timer < 0.8f) {
				yield return null;
			}
			controlsAvailable = true;
			XSlibaoDlg xslbNo = (XSlibaoDlg)currentButton.GetComponent(typeof(XSlibaoDlg));
			xslbNo.CloseView();
			break;
		}
		case "Quit":
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			timer = Time.time;
			while (Time.time - timer < 0.8f) {
				yield return null;
			}
			controlsAvailable = true;
			// Uses the SDK's own exit UI when it offers one; otherwise it shows the scene's quit
			// dialog.
			if (SDKManager.Instance.HasExitUI()) {
				SDKManager.Instance.ExitWithUI();
			}
			else {
				quitDlg.SetActiveRecursively(true);
			}
			break;
		case "QuitYes":
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			timer = Time.time;
			while (Time.time - timer < 0.8f) {
				yield return null;
			}
			controlsAvailable = true;
			// The quit component is optional. Its coroutine is started just before the SDK is
			// destroyed and the application quits.
			GameQuitOP quitOP = currentButton.GetComponent<GameQuitOP>();
			if (quitOP) StartCoroutine(quitOP.onClick(1));
			SDKManager.Instance.DestroySDK();
			Application.Quit();
			break;
		case "QuitNo":
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			timer = Time.time;
			while (Time.time - timer < 0.8f) {
				yield return null;
			}
			controlsAvailable = true;
			quitDlg.SetActiveRecursively(false);
			break;
		case "MoreGame":
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			timer = Time.time;
			while (Time.time - timer < 0.8f) {
				yield return null;
			}
			controlsAvailable = true;
			Application.OpenURL("http://www.melbevia.com");
			break;
		case "TimeLimitYH": {
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			timer = Time.time;
			while (Time.time - timer < 0.8f) {
				yield return null;
			}
			controlsAvailable = true;
			comfirmType = 2;
			XSYHlibao xsyhlb = (XSYHlibao)currentButton.GetComponent(typeof(XSYHlibao));
			// These TimeLimitYH and XSYH cases skip the call when the component is missing, unlike
			// the festival and xsLibao cases.
			if (xsyhlb != null) {
				xsyhlb.onClick();
			}
			yield break;
		}
		case "XSYHLBYes": {
			Debug.Log("Click xsLibao yes");
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			timer = Time.time;
			while (Time.time - timer < 0.8f) {
				yield return null;
			}
			controlsAvailable = true;
			XSYHlibaoDlg xsyhlbYes = (XSYHlibaoDlg)currentButton.GetComponent(typeof(XSYHlibaoDlg));
			if (xsyhlbYes != null) {
				xsyhlbYes.onClick(1);
			}
			break;
		}
		case "XSYHLBNo": {
			Debug.Log("Click xsLibao no");
			currentButton.animation.Play();
			controlsAvailable = false;
			if (!GameGod.instance.soundOff) {
				tapSource.Play();
			}
			timer = Time.time;
			while (Time.time - timer < 0.8f) {
				yield return null;
			}
			controlsAvailable = true;
			XSYHlibaoDlg xsyhlbNo = (XSYHlibaoDlg)currentButton.GetComponent(typeof(XSYHlibaoDlg));
			if (xsyhlbNo != null) {
				xsyhlbNo.onClick(0);
			}
			break;
		}
		}

		// Buttons that depend on the current menu, read from currentMenu at this point.
		int menu = currentMenu;
		if (menu == logoscreen) {
			// A tap on empty space hides the logo and prompt, waits 0.4 s, plays the menu intro
			// animations and moves to the play menu.
			if (i == "nothing") {
				logoMenu.enabled = false;
				touchToBegin.enabled = false;
				timer = Time.time;
				while (Time.time - timer < 0.4f) {
					yield return null;
				}
				menu1.SetActiveRecursively(true);
				menu1.animation.Play();
				menuStats.animation.Play();
				leftMenu.animation.Play();
				rightMenu.animation.Play();
				xpBar.animation.Play();
				currentMenu = playMenu;
			}
			else if (i == "Close") {
				if (!GameGod.instance.soundOff) {
					tapSource.Play();
				}
				currentButton.animation.Play();
				controlsAvailable = false;
				timer = Time.time;
				currentMenu = playMenu;
				// The event payload is JSON built by joining strings: myPrize is placed in quotes
				// and totalInvites is left unquoted.
				EventsManager.LogEventWithParams("PromotionRefused", "{\"Character\" : \"" + promotion.myPrize + "\", \"Invites Sent\" : " + promotion.totalInvites + "}");
				while (Time.time - timer < 1f) {
					yield return null;
				}
				controlsAvailable = true;
				promotion.myGO.SetActiveRecursively(false);
				waitForRate = false;
			}
			else if (i == "Invite") {
				if (!GameGod.instance.soundOff) {
					tapSource.Play();
				}
				currentButton.animation.Play();
				controlsAvailable = false;
				timer = Time.time;
				while (Time.time - timer < 1f) {
					yield return null;
				}
				controlsAvailable = true;
				promotion.Invite();
			}
			else if (i == "Nice") {
				if (!GameGod.instance.soundOff) {
					tapSource.Play();
				}
				currentButton.animation.Play();
				controlsAvailable = false;
				timer = Time.time;
				currentMenu = playMenu;
				// Adds 20000 to saved money at once, before the 1 s delay, so the money is granted
				// even if the wait is cut short.
				EncryptedPlayerPrefs.SetInt("MyMoney", EncryptedPlayerPrefs.GetInt("MyMoney") + 20000);
				EventsManager.LogEvent("OldUserGot20000");
				while (Time.time - timer < 1f) {
					yield return null;
				}
				controlsAvailable = true;
				waitForRate = false;
			}
			else if (i == "NotNow") {
				if (!GameGod.instance.soundOff) {
					tapSource.Play();
				}
				currentButton.animation.Play();
				controlsAvailable = false;
				timer = Time.time;
				currentMenu = playMenu;
				while (Time.time - timer < 1f) {
					yield return null;
				}
				controlsAvailable = true;
				// HasRated is saved as 0 for NotNow and as 1 for Never and Yeah.
				EncryptedPlayerPrefs.SetInt("HasRated", 0);
				waitForRate = false;
			}
			else if (i == "Never") {
				if (!GameGod.instance.soundOff) {
					tapSource.Play();
				}
				currentButton.animation.Play();
				controlsAvailable = false;
				timer = Time.time;
				currentMenu = playMenu;
				while (Time.time - timer < 1f) {
					yield return null;
				}
				controlsAvailable = true;
				EncryptedPlayerPrefs.SetInt("HasRated", 1);
				waitForRate = false;
			}
			else if (i == "Yeah") {
				if (!GameGod.instance.soundOff) {
					tapSource.Play();
				}
				currentButton.animation.Play();
				controlsAvailable = false;
				timer = Time.time;
				currentMenu = playMenu;
				while (Time.time - timer < 1f) {
					yield return null;
				}
				controlsAvailable = true;
				EncryptedPlayerPrefs.SetInt("HasRated", 1);
				waitForRate = false;
				Application.OpenURL("http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=YOUR_APP_ID&pageNumber=0&sortOrdering=1&type=Purple+Software&mt=8");
			}
		}
		else if (menu == playMenu) {
			if (i == "1player") {
				// When GobalData reports empty, the HP dialog opens instead of a game starting,
				// and buyAndPlay and tplayer2 record the mode chosen. Controls are not locked on
				// this path.
				if (GobalData.Instance.isEmpty()) {
					buyAndPlay = true;
					tplayer2 = false;
					comfirmType = 0;
					hpDlg.show();
					yield break;
				}
				if (!GameGod.instance.soundOff) {
					tapSource.Play();
				}
				currentButton.animation.Play();
				controlsAvailable = false;
				timer = Time.time;
				while (Time.time - timer < 2f) {
					yield return null;
				}
				controlsAvailable = true;
				// The chosen mode is saved and hasSave cleared before StartGame switches scenes.
				EncryptedPlayerPrefs.SetInt("multiplayer", 0);
				EncryptedPlayerPrefs.SetInt("hasSave", 0);
				EventsManager.LogEvent("PlayedSinglePlayer");
				StartGame();
			}
			else if (i == "2players") {
				if (GobalData.Instance.isEmpty()) {
					buyAndPlay = true;
					tplayer2 = true;
					hpDlg.show();
					yield break;
				}
				if (!GameGod.instance.soundOff) {
					tapSource.Play();
				}
				currentButton.animation.Play();
				controlsAvailable = false;
				timer = Time.time;
				while (Time.time - timer < 2f) {
					yield return null;
				}
				controlsAvailable = true;
				EncryptedPlayerPrefs.SetInt("multiplayer", 1);
				EncryptedPlayerPrefs.SetInt("hasSave", 0);
				EventsManager.LogEvent("PlayedMultiPlayer");
				StartGame();
			}
		}
		else if (menu == continueMenu) {
			if (i == "nothing") {
				MonoBehaviour.print("Nothing");
			}
			else if (i == "continue") {
				if (!GameGod.instance.soundOff) {
					tapSource.Play();
				}
				currentButton.animation.Play();
				controlsAvailable = false;
				timer = Time.time;
				while (Time.time - timer < 2f) {
					yield return null;
				}
				controlsAvailable = true;
				StartGame();
			}
			else if (i == "new") {
				if (!GameGod.instance.soundOff) {
					tapSource.Play();
				}
				// Resets only the saved section for the mode stored under multiplayer: MP_Section
				// for 1, otherwise SP_Section.
				if (EncryptedPlayerPrefs.GetInt("multiplayer") == 1) {
					EncryptedPlayerPrefs.SetInt("MP_Section", 0);
				}
				else {
					EncryptedPlayerPrefs.SetInt("SP_Section", 0);
				}
				currentButton.animation.Play();
				controlsAvailable = false;
				timer = Time.time;
				while (Time.time - timer < 2f) {
					yield return null;
				}
				controlsAvailable = true;
				StartGame();
			}
			else if (i == "back") {
				if (!GameGod.instance.soundOff) {
					tapSource.Play();
				}
				currentButton.animation.Play();
				controlsAvailable = false;
				timer = Time.time;
				while (Time.time - timer < 2f) {
					yield return null;
				}
				controlsAvailable = true;
				// Back returns to the play menu by swapping menu2 for menu1 and replaying menu1's
				// intro animation.
				currentMenu = playMenu;
				menu2.SetActiveRecursively(false);
				menu1.SetActiveRecursively(true);
				menu1.animation.Play();
			}
		}
	}
	
	public virtual void ShutUp()
	{
		// Mutes every AudioSource found at call time, then unmutes the music source unless music
		// is off. Sources created later are not affected.
		AudioSource[] array = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
		int index = 0;
		while (index < array.Length) {
			array[index].mute = true;
			index++;
		}
		if (!musicOff) {
			audioSource.mute = false;
		}
	}
	
	public virtual void UnShutUp()
	{
		// Mirror of ShutUp: unmutes every source found, then mutes the music source again if music
		// is off.
		AudioSource[] array = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
		int index = 0;
		while (index < array.Length) {
			array[index].mute = false;
			index++;
		}
		if (musicOff) {
			audioSource.mute = true;
		}
	}
	
	public virtual void StartGame()
	{
		// HP handling comes first, clearing canCalculateHp and then calling costHp. Shadows are
		// then cleared and NextMenu 2 is saved before the Loading scene is loaded.
		GobalData.Instance.canCalculateHp = false;
		GobalData.Instance.costHp();
		shadowGod.NukeFinal();
		EncryptedPlayerPrefs.SetInt("NextMenu", 2);
		Application.LoadLevel("Loading");
	}
	
	#endregion

	#region Constructor
	
	/// <summary>
	/// Assigns the same ids as the field initializers, so logoscreen, playMenu and continueMenu
	/// stay 0, 1 and 2 and remain distinct.
	/// </summary>
	public MainMenu()
	{
		playMenu = 1;
		continueMenu = 2;
	}
	
	#endregion
}

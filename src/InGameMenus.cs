/*
 * Turns taps on the in-game pause and stats screens into button actions. MenuControl reads a fresh
 * touch or left click, and Interact casts it through guiCamera against layer 28. The hit object's
 * name, or "nothing" on a miss, goes to the MenuActions coroutine, which picks its switch by
 * currentMenu as set through Unblock. Most cases play the button animation and tap sound, wait 0.4
 * or 0.6 s of real time under the noClick guard, then call GameGod or a component on the tapped
 * button. Leaving the scene goes through UnloadShit, then stores NextMenu and loads a level.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public partial class InGameMenus : MonoBehaviour {

	private RaycastHit hit;
	/// <summary>
	/// While true, MenuControl ignores all input; Block sets it, Unblock clears it, and the
	/// scene-leaving cases set it so no second tap starts another transition.
	/// </summary>
	private bool blocked;
	/// <summary>
	/// True on Android and iOS, where the first touch is read instead of the mouse.
	/// </summary>
	private bool iControls;
	
	private Touch touch1;
	
	private Ray ray;
	private Vector2 inputPos;
	
	public Camera guiCamera;
	
	public GameObject currentButton;
	private bool clicked;
	
	/// <summary>
	/// Starts at 0, which matches neither pauseMenu nor statsMenu, so MenuActions does nothing
	/// until Unblock passes 1 or 2.
	/// </summary>
	private int currentMenu;
	private int pauseMenu = 1;
	private int statsMenu = 2;
	private int playMenu = 3;
	
	/// <summary>
	/// Set while a guarded button's delay runs; a guarded case tapped during that time ends at once
	/// instead of running twice.
	/// </summary>
	private bool noClick;
	
	private GameGod gamegod;
	
	private float timer;
	
	public AudioClip buttonTap;
	private AudioSource tapSource;
	
	/// <summary>
	/// Raised by "ToContinue" and lowered again by callback when the billing SDK answers.
	/// </summary>
	private bool buyingcontiune;
	/// <summary>
	/// Only written here, set to 14 by "ToContinue".
	/// </summary>
	public int payIndex;
	
	public void Start(){
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) iControls = true;
		blocked = false;
		gamegod = GameGod.instance;
		tapSource = gameObject.AddComponent<AudioSource>();
		tapSource.clip = buttonTap;
		tapSource.volume = 0.7f;
	}

	/// <summary>
	/// Reads at most one new press per call: on touch devices only a first touch in its Began
	/// phase, elsewhere a left mouse button going down.
	/// </summary>
	public void MenuControl(){
		if(!blocked){
			clicked = false;
			if(iControls){
				if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began){
					clicked = true;
					touch1 = Input.GetTouch(0);
					inputPos = touch1.position;
				}
			}
			else{
		    	if(Input.GetMouseButtonDown(0)){
					clicked = true;
			    	inputPos = Input.mousePosition;
		    	}
		    }
    	
		    if(clicked) Interact();
		 }
	}
	

	/// <summary>
	/// The ray is limited to 10 units and to layer 28 alone (mask 1&lt;&lt;28), so only buttons on
	/// that layer are hit; a miss still starts MenuActions with "nothing", which only the stats
	/// menu handles.
	/// </summary>
	public void Interact(){
	
		ray = guiCamera.ScreenPointToRay(inputPos);
			
			if(Physics.Raycast(ray, out hit, 10, 1<<28)){
	        	Debug.Log("hit something");
	        	currentButton = hit.transform.gameObject;
	        	StartCoroutine(MenuActions(currentButton.name));
	        } else
	        {
	        	Debug.Log("hit nothing");
	        	StartCoroutine(MenuActions("nothing"));
	        }
	}
	
	/// <summary>
	/// e selects the switch in MenuActions: 1 for the pause menu, 2 for the stats menu.
	/// </summary>
	public void Unblock(int e){
		currentMenu = e;
		blocked = false;
	}
	
	public void Block(){
		blocked = true;
	}

	/// <summary>
	/// i is the tapped object's name, so the case labels must match button object names exactly.
	/// buyYes and buyNo are declared here because both switches use them.
	/// </summary>
	public IEnumerator MenuActions(string i){
		Debug.Log("MenuActions--       currentMenu : "+currentMenu+"               i :"+i);
		BuyOP buyYes;
		BuyOP buyNo;
		if(currentMenu == pauseMenu)
		{
			switch(i)
			{
				case "Resume":
					if(noClick) yield break;
					currentButton.animation.Play();
					noClick = true;
					
					if(!gamegod.soundOff) tapSource.Play();
					
					// The delay is measured with realtimeSinceStartup, which Time.timeScale does
					// not affect, so it lets the button animation show before the action runs.
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					
					noClick = false;
					
					gamegod.UnpauseGame();
				break;
				
				// Clears progress, leaves through UnloadShit and loads level 4 with NextMenu 2;
				// "Menu" below does the same with NextMenu 1 and first sets canCalculateHp.
				case "Retry":
					if(noClick) yield break;
					noClick = true;
					blocked = true;
					
					gamegod.ClearProgress();
					
					if(!gamegod.soundOff) tapSource.Play();
					currentButton.animation.Play();
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					noClick = false;
					blocked = true;
					// UnloadShit runs up to its first yield here, setting gamegod.gameover, and
					// this coroutine then waits one frame before storing NextMenu and loading.
					StartCoroutine(UnloadShit());
					yield return null;
					EncryptedPlayerPrefs.SetInt("NextMenu",2);
					Application.LoadLevel(4);
				break;
				case "Menu":
					if(noClick) yield break;
					blocked = true;
					currentButton.animation.Play();
					
					if(!gamegod.soundOff) tapSource.Play();
					
					gamegod.ClearProgress();
					noClick = true;
					
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					noClick = false;
					
					blocked = true;
					
					StartCoroutine(UnloadShit());
					yield return null;
					GobalData.Instance.canCalculateHp = true;
					EncryptedPlayerPrefs.SetInt("NextMenu",1);
					Application.LoadLevel(4);
				break;
				
				// These two cases have no noClick guard and play no tap sound; the tapped object
				// must carry a ContinueGift component.
				case "BuyContinueGift":
					Debug.Log("BuyContinueGift");
					currentButton.animation.Play();
					
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					
					ContinueGift continueYes = currentButton.GetComponent<ContinueGift>();
					
					continueYes.Pay();
				break;
				case "CloseContinueGift":
					Debug.Log("CloseContinueGift");
					currentButton.animation.Play();
					
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					
					ContinueGift continueNo = currentButton.GetComponent<ContinueGift>();
					
					continueNo.CloseView();
				break;
				// Spends continues to go on when enough are saved, else opens the store for more.
				// Example: continues 3 and multiplier 2 gives 3 >= 2, so continues becomes 1 and
				// saveMe is set; continues 1 and multiplier 2 stops the player and opens the
				// store.
				case "SaveMe":
					if(noClick) yield break;
					currentButton.animation.Play();
					
					int cont;
					int mult;
					
					cont = EncryptedPlayerPrefs.GetInt("continues");
					mult = EncryptedPlayerPrefs.GetInt("multiplier");
					
					noClick = true;
					
					if(!gamegod.soundOff) tapSource.Play();
					
					if(cont < mult){
						
						// Stops player1 and marks both players inStore while the store is open.
						gamegod.player1.myRigidbody.velocity = new Vector3(0,0,0);
						gamegod.player1.touchingPlanet = true;
						gamegod.player1.myAnimation.animation.Play("run");
						gamegod.player1.inStore = true;
						gamegod.player2.inStore = true;
						gamegod.continueGO.SetActiveRecursively(false); // shown again, counting down, when the store closes
						gamegod.shop.GetContinues();					
						noClick = false;
						
					}else{
						// Takes the price before saveMe is set, and waitForContinue is cleared
						// only after the delay.
						EncryptedPlayerPrefs.SetInt("continues",cont-mult);
						gamegod.saveMe = true;
						timer = Time.realtimeSinceStartup;
						while((Time.realtimeSinceStartup-timer) < 0.4f){
							yield return null;
						}
						
						noClick = false;
						
						gamegod.waitForContinue = false;
					}
					
					// Reached on both paths, so the menu closes whether the player went on or went
					// to the store.
					gamegod.DeactivateMenu();
					noClick = false;				
				break;
				// Buys a continue through the billing SDK: the countdown animation is stopped, and
				// callback("0") has no ';' in it, so callback starts the payment rather than
				// reading an answer.
				case "ToContinue":
					if(noClick) yield break;
					noClick = true;
					currentButton.animation.Play();
					if(!gamegod.soundOff) tapSource.Play();
					
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					
					buyingcontiune = true;
					gamegod.continueGO.animation.Stop();
						
					payIndex = 14;
					callback("0");
					
					noClick = false;
				break;
				case "BuyYes":
					if(noClick) yield break;
					currentButton.animation.Play();
					if(!gamegod.soundOff) tapSource.Play();
					noClick = true;
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					noClick = false;
					buyYes = currentButton.GetComponent<BuyOP>();
					// BuyOP.onClick gets 1 for yes and 0 for no; the same pair is repeated in the
					// stats menu switch.
					if(buyYes) buyYes.onClick(1);
				break;
				case "BuyNo":
					if(noClick) yield break;
					currentButton.animation.Play();
					if(!gamegod.soundOff) tapSource.Play();
					noClick = true;
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					noClick = false;
					buyNo = currentButton.GetComponent<BuyOP>();
					if(buyNo) buyNo.onClick(0);
				break;
				case "GameQuitCancel":
					if(noClick) yield break;
					currentButton.animation.Play();
					if(!gamegod.soundOff) tapSource.Play();
					noClick = true;
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					noClick = false;
					GameQuitOP GameQuitCancel = currentButton.GetComponent<GameQuitOP>();
					// GameQuitOP.onClick returns an enumerator, so it is started as a coroutine; 0
					// cancels and 1 confirms.
					if(GameQuitCancel) StartCoroutine(GameQuitCancel.onClick(0));
				break;
				case "GameQuitYes":
					if(noClick) yield break;
					currentButton.animation.Play();
					if(!gamegod.soundOff) tapSource.Play();
					noClick = true;
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					noClick = false;
					GameQuitOP GameQuitYes = currentButton.GetComponent<GameQuitOP>();
					if(GameQuitYes) StartCoroutine(GameQuitYes.onClick(1));
				break;	
				// The airdrop chest cases below have no noClick guard; closing the chest page or
				// either confirm answer also unpauses the game.
				case "btBuy_kjbx":
					currentButton.animation.Play();
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					Debug.Log("点击空降宝箱购买");
					KjbxMgr kjbxMgrBuy;
					kjbxMgrBuy = currentButton.GetComponent<KjbxMgr>();
					kjbxMgrBuy.Pay();
				break;
				case "btClose_kjbx":
					currentButton.animation.Play();
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					Debug.Log("点击空降宝箱关闭");
					KjbxMgr kjbxMgrClose;
					kjbxMgrClose = currentButton.GetComponent<KjbxMgr>();
					kjbxMgrClose.HidePage();
					gamegod.UnpauseGame();
				break;
				case "SureYes":
					currentButton.animation.Play();
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					Debug.Log("天降宝箱确认框确认");
					gamegod.UnpauseGame();
					gamegod.kjbxSure.SetActiveRecursively(false);
				break;
				case "SureNo":
					currentButton.animation.Play();
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					Debug.Log("空降宝箱确认框关闭");
					gamegod.UnpauseGame();
					gamegod.kjbxSure.SetActiveRecursively(false);
				break;

				case "kjbx_gm":
					Debug.Log("kjbx_gm");
				break;
				// Sets GameGod's pending purchase fields before BuyOP.onClick receives the string
				// "kjbx_cz"; a KjbxOP on the same button also gets onClick(1).
				case "kjbx_cz":
					if(noClick) yield break;
					currentButton.animation.Play();
					if(!gamegod.soundOff) tapSource.Play();
					noClick = true;
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					noClick = false;
					BuyOP buyOP = currentButton.GetComponent<BuyOP>();
					if(buyOP){
						gamegod.buyType = 8;
						gamegod.buyName = "转盘重转";
						gamegod.buyPrice = 1;
						gamegod.buyBoxType = 0;
						buyOP.onClick("kjbx_cz");
					}
					// C# switch sections share one scope, so kjbx declared here is reused by the
					// "kjbx_qr", "kjbx_qx" and "kjbx_qrgm" sections, which pass 2, 3 and 4.
					KjbxOP kjbx;
					kjbx = currentButton.GetComponent<KjbxOP>();
					if(kjbx != null) kjbx.onClick(1);
				break;
				case "kjbx_qr":
					if(noClick) yield break;
					currentButton.animation.Play();
					if(!gamegod.soundOff) tapSource.Play();
					noClick = true;
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					noClick = false;
					kjbx = currentButton.GetComponent<KjbxOP>();
					if(kjbx != null) kjbx.onClick(2);
				break;
				case "kjbx_qx":
					if(noClick) yield break;
					currentButton.animation.Play();
					if(!gamegod.soundOff) tapSource.Play();
					noClick = true;
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					noClick = false;
					kjbx = currentButton.GetComponent<KjbxOP>();
					if(kjbx != null) kjbx.onClick(3);
				break;
				case "kjbx_qrgm":
					if(noClick) yield break;
					currentButton.animation.Play();
					if(!gamegod.soundOff) tapSource.Play();
					noClick = true;
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					noClick = false;
					kjbx = currentButton.GetComponent<KjbxOP>();
					if(kjbx != null) kjbx.onClick(4);
				break;
			}
		}
		
		else if(currentMenu == statsMenu)
		{
			switch(i)
			{
				// A tap on empty space restarts the level. When GobalData.isEmpty is true, the
				// player goes to NextMenu 1 without costHp; otherwise costHp is called and level 4
				// is loaded with NextMenu 2, as "Retry" does.
				case "nothing":
						if(GobalData.Instance.isEmpty()){
							blocked = true;
							
							gamegod.ClearProgress();
							
							StartCoroutine(UnloadShit());
							yield return null;
							EncryptedPlayerPrefs.SetInt("NextMenu",1);
							Application.LoadLevel(4);
							
							// Ends the coroutine so the costHp path below is not also run.
							yield break;
						}
						
						GobalData.Instance.costHp();
						
						blocked = true;
						
						StartCoroutine(UnloadShit());
						yield return null;
						EncryptedPlayerPrefs.SetInt("NextMenu",2);
						Application.LoadLevel(4);
				break;
				// Achievements and Leaderboards only check noClick; they do not set it, block
				// input or wait.
				case "Achievements":
					if(noClick) yield break;
					if(!gamegod.soundOff) tapSource.Play();
					GameCenterSingleton.Instance.ShowAchievementUI();
				break;
				case "Leaderboards":
					if(noClick) yield break;
					if(!gamegod.soundOff) tapSource.Play();
					GameCenterSingleton.Instance.ShowLeaderboardUI();
				break;
				case "Store":
					if(noClick) yield break;
					currentButton.animation.Play();
					if(!gamegod.soundOff) tapSource.Play();
					
					// Store and Friends mark cameFromGame, then leave like the other exits; Store
					// alone loads level 5 with NextMenu 3 and logs the "EnteredStore" event, while
					// Friends loads level 4 with NextMenu 7.
					EncryptedPlayerPrefs.SetInt("cameFromGame",1);
					
					blocked = true;
					
					EventsManager.LogEvent("EnteredStore");
					
					StartCoroutine(UnloadShit());
					yield return null;
					EncryptedPlayerPrefs.SetInt("NextMenu",3);
					Application.LoadLevel(5);
				break;
				case "Friends":
					if(noClick) yield break;
					if(!gamegod.soundOff) tapSource.Play();
					currentButton.animation.Play();
					
					EncryptedPlayerPrefs.SetInt("cameFromGame",1);
					blocked = true;
					StartCoroutine(UnloadShit());
					yield return null;
					EncryptedPlayerPrefs.SetInt("NextMenu",7);
					Application.LoadLevel(4);
				break;
				
				// The festival and starter gift cases block input and set noClick for a 0.6 s
				// delay (the XSLB answers use 0.4 s), then unblock before calling the gift dialog,
				// and none of them checks noClick first.
				case "FestivalGift":
					noClick = true;
					blocked = true;
					
					gamegod.ClearProgress();
					
					if(!gamegod.soundOff) tapSource.Play();
					currentButton.animation.Play();
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.6f){
						yield return null;
					}
					noClick = false;
					blocked = false;
	
					FestivalGift festivalBtn = currentButton.GetComponent<FestivalGift>();
					if(festivalBtn != null) festivalBtn.ShowView();
				break;
				
				case "FestivalYes":
					noClick = true;
					blocked = true;
					
					gamegod.ClearProgress();
					
					if(!gamegod.soundOff) tapSource.Play();
					currentButton.animation.Play();
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.6f){
						yield return null;
					}
					noClick = false;
					blocked = false;
					
					FestivalGift festivalYes = currentButton.GetComponent<FestivalGift>();
					if(festivalYes != null) festivalYes.Pay();
				break;
				
				case "FestivalNo":
					noClick = true;
					blocked = true;
					
					gamegod.ClearProgress();
					
					if(!gamegod.soundOff) tapSource.Play();
					currentButton.animation.Play();
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.6f){
						yield return null;
					}
					noClick = false;
					blocked = false;
					
					FestivalGift festivalNo = currentButton.GetComponent<FestivalGift>();
					if(festivalNo != null) festivalNo.CloseView();
				break;
				
				case "FestivalGiftConfirm":
					noClick = true;
					blocked = true;
					
					gamegod.ClearProgress();
					
					if(!gamegod.soundOff) tapSource.Play();
					currentButton.animation.Play();
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.6f){
						yield return null;
					}
					noClick = false;
					blocked = false;
					
					// Hides the confirm button's parent object along with all its children.
					currentButton.transform.parent.gameObject.SetActiveRecursively(false);
				break;
				case "xsLibao":
					Debug.Log("CLick xsLibao");
					noClick = true;
					blocked = true;
					
					gamegod.ClearProgress();
					
					if(!gamegod.soundOff) tapSource.Play();
					currentButton.animation.Play();
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.6f){
						yield return null;
					}
					noClick = false;
					blocked = false;
					
					XSlibaoDlg xslb = currentButton.GetComponent<XSlibaoDlg>();
					if(xslb != null) xslb.ShowView();
				break;
				
				case "XSLBYes":
					Debug.Log("CLick xslbYes");
					noClick = true;
					blocked = true;
					
					gamegod.ClearProgress();
					
					if(!gamegod.soundOff) tapSource.Play();
					currentButton.animation.Play();
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					noClick = false;
					blocked = false;
					
					XSlibaoDlg xslbYes = currentButton.GetComponent<XSlibaoDlg>();
					if(xslbYes != null) xslbYes.Pay();
				break;
					
				case "XSLBNo":
					Debug.Log("XSLBNo :");
					noClick = true;
					blocked = true;
					
					gamegod.ClearProgress();
					
					if(!gamegod.soundOff) tapSource.Play();
					currentButton.animation.Play();
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					noClick = false;
					blocked = false;
					
					XSlibaoDlg xslbNo = currentButton.GetComponent<XSlibaoDlg>();
					if(xslbNo != null) xslbNo.CloseView();
				break;
				
				// The two recommendation buttons pass 0 or 1 to RcmdOP.onClick; rcmd is declared
				// here and reused by "recommd1" through the shared switch scope.
				case "recommd0":
					noClick = true;
					blocked = true;
					
					gamegod.ClearProgress();
					
					if(!gamegod.soundOff) tapSource.Play();
					currentButton.animation.Play();
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					noClick = false;
					blocked = false;
					
					RcmdOP rcmd = currentButton.GetComponent<RcmdOP>();
					if(rcmd != null) rcmd.onClick(0);
				break;
					
				case "recommd1":
					blocked = true;
					
					gamegod.ClearProgress();
					
					if(!gamegod.soundOff) tapSource.Play();
					currentButton.animation.Play();
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					noClick = false;
					blocked = false;
					
					rcmd = currentButton.GetComponent<RcmdOP>();
					if(rcmd != null) rcmd.onClick(1);
				break;
				
				case "BuyYes":
					if(noClick) yield break;
					currentButton.animation.Play();
					if(!gamegod.soundOff) tapSource.Play();
					noClick = true;
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					noClick = false;
					buyYes = currentButton.GetComponent<BuyOP>();
					if(buyYes) buyYes.onClick(1);
				break;
				case "BuyNo":
					if(noClick) yield break;
					currentButton.animation.Play();
					if(!gamegod.soundOff) tapSource.Play();
					noClick = true;
					timer = Time.realtimeSinceStartup;
					while((Time.realtimeSinceStartup-timer) < 0.4f){
						yield return null;
					}
					noClick = false;
					buyNo = currentButton.GetComponent<BuyOP>();
					if(buyNo) buyNo.onClick(0);
				break;
			}
		}
	}
	
	/// <summary>
	/// Ends the round first: gameover is set at once, ShadowGod.NukeFinal runs one frame later, and
	/// Time.timeScale is set to 2 a frame after that. Callers yield one frame after starting it and
	/// then load the next level.
	/// </summary>
	public IEnumerator UnloadShit(){
		gamegod.gameover = true;
		yield return null; 
		ShadowGod shadowGod = FindObjectOfType(typeof(ShadowGod)) as ShadowGod;
		shadowGod.NukeFinal();
		
		yield return null;
		
		Time.timeScale = 2;
	}

}

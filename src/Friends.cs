/*
 * Runs the Facebook friends screen: Start subscribes to FacebookManager's events and logs in, and
 * each success handler starts the next request (friends, then top scores after the own score is
 * posted, then up to 50 friends to invite), filling the allFriends and allInvites cells as answers
 * arrive. Update turns touch or mouse input into the clicked, moved and unclicked flags for one
 * frame, Interact raycasts them to a button name, and the MenuActions coroutine acts on that name.
 * WorldFunctions scrolls the background and moves the list each frame, pulling it back inside
 * highestPoint and lowestPoint once ready is set by the invite answer.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Friends: MonoBehaviour{
	
	public Material bgPattern;
	
	public TextMesh status;
	
	private RaycastHit hit;
	private bool blocked;
	private string ownID;
	
	private bool iControls;
	private Touch touch1;
	private Ray ray;
	
	public bool ready;
	
	private Vector2 inputPos;
	
	public Texture noPhotoTexture;
	
	//	Setup
	public Camera	guiCamera;
	
	//	buttons
	
	public int cellCount;
	
	private GameObject currentButton;
	/// <summary>
	/// Screen-pixel y of the last press and release that hit a button; a list tap counts only when
	/// they differ by less than 10.
	/// </summary>
	private float clickPos;
	private float unclickPos;
	private float timer;
	/// <summary>
	/// Counts frames in which a held finger has not moved; after five more, the drag's travel is
	/// dropped to zero.
	/// </summary>
	private float FrameDelay;
	private float fingerVelocityDelay;
	private bool clicked;
	private bool moved;
	private bool ended;
	
	//	Menus	
	private int currentMenu;
		private int friendsMenu;
	/// <summary>
	/// The list's pending vertical travel in world units: a drag sets it from finger speed and the
	/// spring eases it toward the gap past the scroll bounds.
	/// </summary>
	private float placeToGo;
	private float placeToGo2;
	private float lastFingerY;
	
	public Transform	highestPoint;
	public Transform	lowestPoint;
	
	public bool disableButtons;
	public bool unclicked;	
	
	private int lastMenu;
	
	public FriendCell[] 			allFriends;
	public FriendCell[] 			allInvites;
	public SimpleJSON.JSONArray 	scores;
	public SimpleJSON.JSONArray 	friends;
	public SimpleJSON.JSONArray 	invites;
	
	public Transform 				firstItem;
	public Transform 				lastItem;
	
	public FriendCell 				thisFriend;
	
	public Transform 				currentItems;
	
	public FacebookManager			fb;
	
	/// <summary>
	/// The cell kinds passed as DefineFriendCell's fourth argument; setupFriendCells picks one per
	/// score entry.
	/// </summary>
	int							bragOff		=	1;
	int							share		=	2;
	int							brag		=	3;
	int							remind		=	4;
	int							invite		=	90;
	
	public GameObject				currentMessage;
	
	public GameObject				messageWelcome;
	public GameObject				messageLoading;
	public GameObject				messageFailed;
	public int						iu;
	
	
	// Audio
	public AudioClip				buttonTap;
	private AudioSource				tapSource;
	
	
	/// <summary>
	/// cellCount, the number of cells, is also how many top scores OnPostScoreSuccess and
	/// OnPostScoreFailed request.
	/// </summary>
	public virtual void  Awake (){
	
		currentMenu 	=	friendsMenu;
		cellCount 		=	allFriends.Length;
	}
	

	

	public virtual void  Start (){
		EventsManager.LogEvent("EnteredFriends");
		tapSource 										=	(AudioSource)gameObject.AddComponent(typeof(AudioSource));
		tapSource.clip 									=	buttonTap;
		tapSource.volume								=	0.7f;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer ||
		Application.platform == RuntimePlatform.Android)
			iControls=true;
		
		blocked											=	false;
		currentMessage									=	messageWelcome;
		
		fb 												= 	FacebookManager.GetInstance();
		fb.loginSuccessfulEvent 						+= 	OnLoginSuccess;
		fb.loginFailedEvent 							+= 	OnLoginFailed;
		fb.infoSuccessfulEvent 							+= 	OnInfoSuccess;
		fb.infoFailedEvent 								+= 	OnInfoFailed;
		fb.friendsFetchSuccessfulEvent 					+=	OnFriendsSuccess;
		fb.friendsFetchFailedEvent 						+= 	OnFriendsFailure;
		fb.scoresFetchSuccessfulEvent 					+= 	OnScoresSuccess;
		fb.scoresFetchFailedEvent 						+= 	OnScoresFailed;
		fb.inviteSuccessfulEvent						+= 	delegate { OnInviteSuccess(); };
		fb.inviteFailedEvent							+= 	OnInviteFailed;
		fb.postSuccessfulEvent 							+=	OnPostScoreSuccess;
		fb.postFailedEvent 								+= 	OnPostScoreFailed;
		fb.getFriendsToInviteSuccessfulEvent			+=	OnFriendsToInviteSuccess;
		
		// In the OSX editor no login happens: the cells get generated rows, and since no invite
		// answer comes, ready stays false and the list is not moved.
		if(Application.platform == RuntimePlatform.OSXEditor)
			StartCoroutine(setupFriendCells2());
		else FacebookLogin();
		
	}
	

	

	

	

	/// <summary>
	/// The flags are cleared each frame, so a press or release is seen only in its own frame; a
	/// Stationary touch or a held mouse button counts as moved.
	/// </summary>
	public virtual void  Update (){
		
		if(!blocked){
		
			
			//	Reinitialize Bools
			
			clicked	=	false;
			unclicked	=	false;
			moved		=	false;
			ended		=	false;
			
			if(!disableButtons){
	 		
	 		
				if(iControls){
					
					if(Input.touchCount>0){
						
						if(Input.GetTouch(0).phase == TouchPhase.Began){
							clicked	=	true;
							touch1	=	Input.GetTouch(0);
							inputPos	=	touch1.position;
						}
						
						else if(Input.GetTouch(0).phase == TouchPhase.Moved|| Input.GetTouch(0).phase == TouchPhase.Stationary){
							moved		=	true;
							touch1	=	Input.GetTouch(0);
							inputPos	=	touch1.position;
						}
						
						else if(Input.GetTouch(0).phase == TouchPhase.Ended){
							unclicked	=	true;
							touch1	=	Input.GetTouch(0);
							inputPos	=	touch1.position;
						}
					}
				}
				
				else{
					if (Input.GetMouseButtonDown(0)){
						clicked	=	true;
						inputPos	=	Input.mousePosition;
					}
					
					else if (Input.GetMouseButton(0)){
						moved		=	true;
						inputPos	=	Input.mousePosition;
						
					}
					
					else if (Input.GetMouseButtonUp(0)){
						unclicked	=	true;
						inputPos	=	Input.mousePosition;
						
					}
				}
			}
			//	INTERACT
			if(clicked || moved || unclicked)	Interact();
			
			//	WORLD UPDATES
			WorldFunctions ();
		}
	}
	
	
	/// <summary>
	/// Only a press or a release is raycast (layer 28, within 10 units); a drag, or a press or
	/// release over no button, goes to MenuActions as "nothing", which keeps dragging in one place.
	/// </summary>
	public virtual  void  Interact (){
		ray	=	guiCamera.ScreenPointToRay(inputPos);
		
		if((clicked || unclicked))
		if (Physics.Raycast(ray, out hit, 10,1<<28)){
			
			currentButton	=	hit.transform.gameObject;
			
			if(clicked)
			clickPos	=	inputPos.y;
			
			else if(unclicked)
			unclickPos	=	inputPos.y;
			
			StartCoroutine(MenuActions( currentButton.name));
			print( currentButton.name);
			return;
			
		}
		StartCoroutine(MenuActions("nothing"));
	}
	
	
	
	/// <summary>
	/// Fills allFriends from the parsed scores: rows beyond the score count get fixed strings and
	/// kind 99, and each scored row gets place and name, score, id and a kind from its rank against
	/// the player's own entry.
	/// </summary>
	public virtual  IEnumerator setupFriendCells (){
		
		for(int j=scores.Count;j<allFriends.Length;j++)
		allFriends[j].DefineFriendCell("xupa","xupa","xupa",99);
		
		int i=0;
		bool feedback	=	true;
		SimpleJSON.JSONNode scoreJ; // Holds the score object with the user
		SimpleJSON.JSONNode userJ; // btw, the user object

		
		int u;
		string id;
		string sco;
		int n;
		
		
		n	=	allFriends.Length;
		
		// n is the smaller of the cell count and the score count, so neither array is read past
		// its end.
		if(scores.Count<n) 	n	=	scores.Count;
	
		
		while(i<n){
			
			
			u=0;
			
			scoreJ		=	scores[i];
			userJ		=	scoreJ["user"];
			u			=	0;
			
			id			=	userJ["id"];
			sco			=	scoreJ["score"];
			
			
			// Ids are compared as 64-bit numbers; the player's own row gets share and raises the
			// saved BestScore if the served score is higher, and entries ranked above it get
			// bragOff; below it, a zero score gets remind and any other gets brag.
			if(System.Convert.ToInt64(id) == System.Convert.ToInt64(ownID))		{u=share;
								if(System.Convert.ToInt64(sco)>EncryptedPlayerPrefs.GetInt("BestScore"))
								EncryptedPlayerPrefs.SetInt("BestScore", (int)System.Convert.ToInt64( sco ));
					
								feedback=false;}
								
			else if(feedback)										u=bragOff;
			else if((int)System.Convert.ToInt64( sco ) == 0)			u=remind;
			else														u=brag;
			
			allFriends[i].DefineFriendCell((string)scoreJ["place"] + " " + (string)userJ["name"],
					scoreJ["score"],
					userJ["id"],
				  	u);
			
			if(u!=99){
				allFriends[i].photo.material.mainTexture	=	noPhotoTexture;
				StartCoroutine(fb.GetFriendPhoto(userJ["id"],allFriends[i].photo));
			}
			
			i++;
		}
		
		yield break;
	}
	
	
	public virtual  IEnumerator setupFriendCells2 (){
		
		int i=0;
		int ac	=	0;
		int buffer	=	1;
		
		while(i<allFriends.Length){
			
			ac	=	buffer;
			buffer++;
			
			
			allFriends[i].DefineFriendCell(ac+". "+"testing shit",
					""+Random.Range(1000,2000),
					"2222",
				  	ac);
			
			i++;
		}
		
		yield break;
	}
	
	
	
	/// <summary>
	/// Fills every invite cell from invites, starting at the index saved under "iu" and wrapping,
	/// then saves where it stopped so the next call shows the following friends; with 3 cells, 5
	/// invites and iu 4 the cells get entries 4, 0 and 1 and iu is saved as 2.
	/// </summary>
	public virtual  IEnumerator setupInviteCells (){
		
		Debug.Log("setup invite cells");
		
		int i=0;
		iu	=	0;
		iu	=	EncryptedPlayerPrefs.GetInt("iu");
		
		SimpleJSON.JSONNode scoreJ; // Holds the score object with the user
		SimpleJSON.JSONNode userJ; // btw, the user object
		string id;
		
		
		while(i<allInvites.Length){
			
			
			if(iu >= invites.Count)
			iu=0;
			
			scoreJ	=	invites[iu];
			userJ	=	scoreJ["user"];
			id		=	userJ["id"];
			
	
			// A photo is fetched only when DefineFriendCell returns true and the cell is not
			// inviteALL.
			if( allInvites[i].DefineFriendCell("zero",
					"zero",
					id,
				  	invite)
				  	&& !allInvites[i].inviteALL)
					StartCoroutine(fb.GetFriendPhoto(id,allInvites[i].photo));
			
			
			i++;
			iu++;
		}
		
		
		EncryptedPlayerPrefs.SetInt("iu",iu);
		yield break;
	}
	
	
	public virtual  void  Unblock ( int e ){
		currentMenu	=	e;
		blocked	=	false;
	}
	
	public virtual  void  Block (){
		blocked	=	true;
	}
	
	
	
	/// <summary>
	/// The background offset grows 0.1 per second on both axes and is cut to its fractional part,
	/// so it never grows without bound.
	/// </summary>
	public virtual  void  WorldFunctions (){
		
		Vector2 aux	=	bgPattern.mainTextureOffset;
		aux.x	+=	(Time.deltaTime*0.1f);
		bgPattern.mainTextureOffset	=	aux;
		
		
		aux	=	bgPattern.mainTextureOffset;
		aux.y	+=	(Time.deltaTime*0.1f);
		bgPattern.mainTextureOffset	=	aux;
		
		
		
		aux	=	bgPattern.mainTextureOffset;
		aux.x	=	OffsetControl(aux.x);
		bgPattern.mainTextureOffset	=	aux;
		
		aux	=	bgPattern.mainTextureOffset;
		aux.y	=	OffsetControl(aux.y);
		bgPattern.mainTextureOffset	=	aux;
		
		
		// Not touched: if the top marker sits below highestPoint or the end marker above
		// lowestPoint, placeToGo eases 40% per frame toward the gap; otherwise it decays 4% per
		// frame, and the list moves 10% of placeToGo.
		if(ready)
		if(currentMenu	==	friendsMenu)
		if(!clicked && !moved){
		
			if(firstItem.position.y< highestPoint.position.y){
				placeToGo2	=	highestPoint.position.y-firstItem.position.y;
				placeToGo=SNFloatLerp(placeToGo,placeToGo2,.4f);
			}
			
			else if (lastItem.position.y> lowestPoint.position.y){
				placeToGo2	=	lowestPoint.position.y-lastItem.position.y;
				placeToGo=SNFloatLerp(placeToGo,placeToGo2,.4f);
			}
			
			else placeToGo=SNFloatLerp(placeToGo,0,.04f);			
			
			
			Vector3 pos	=	currentItems.position;
			pos.y	=	SNFloatLerp(currentItems.position.y, currentItems.position.y+ placeToGo, .1f);
			currentItems.position	=	pos;
	
		}
		
		
		else if(moved){
			// While dragging, the list follows half of placeToGo per frame; MenuActions has
			// already set placeToGo this frame, since a coroutine runs up to its first yield when
			// started.
			Vector3 pos	=	currentItems.position;
			pos.y	=	SNFloatLerp(currentItems.position.y, currentItems.position.y+ placeToGo, .5f);
			currentItems.position	=	pos;
		}
	}
	
	/// <summary>
	/// Drops the integer part toward zero: 1.35 gives 0.35 and -1.2 gives -0.2.
	/// </summary>
	public virtual  float OffsetControl ( float f ){
		int fint;
		fint=(int)f;
		f-=fint;
		return f;
	}
	
	
	
	
	/// <summary>
	/// Only the friends menu is handled; Back acts on press, while cell buttons act on release, and
	/// only when no drag travel is pending and the finger drifted less than 10 pixels.
	/// </summary>
	public virtual  IEnumerator MenuActions ( string i ) {
		
		//check if clicked and set the last finger position
		if(clicked){
			// A press clears any travel, so a tap with no drag leaves placeToGo at 0 for the
			// release check.
			lastFingerY	=	Camera.main.ScreenToWorldPoint(inputPos).y;
			placeToGo	=	0;
			
		}
		
		int lm;
		
		lm=currentMenu;
		
		// 1.Friends
		
		if(lm==friendsMenu){
			// switch current buttons---------------
			
			switch(i){
			
				case "nothing":
					
					if(moved){
						
						// Finger travel in world y since the last frame becomes placeToGo;
						// Camera.main is used here, not guiCamera.
						fingerVelocityDelay=Camera.main.ScreenToWorldPoint(inputPos).y-lastFingerY;
						
						if(fingerVelocityDelay!=0){
							FrameDelay=0;
							placeToGo=fingerVelocityDelay;}
						else {
							if(FrameDelay<5) FrameDelay++;
							else {
								placeToGo=fingerVelocityDelay;
								FrameDelay=0;
							}
						}
						lastFingerY=Camera.main.ScreenToWorldPoint(inputPos).y;
						
					}
					
					break;
				
				case "Back":
					
					if(clicked){
						
						tapSource.Play();
						currentButton.animation.Play();
						// Each action plays the tap sound and the button animation, then ignores
						// input for one second before acting.
						disableButtons = true;
						timer = Time.time;
						while(Time.time - timer < 1){
							yield return null;
						}
						disableButtons = false;
					
						
						
						int exitDoor;// coming from the game goes to level 4, otherwise to level 5
						// A visit from a run clears cameFromGame, sets NextMenu 2 and loads scene
						// 4; otherwise NextMenu 1 and scene 5.
						if(EncryptedPlayerPrefs.GetInt("cameFromGame")==1){
							EncryptedPlayerPrefs.SetInt("cameFromGame", 0);
							EncryptedPlayerPrefs.SetInt("NextMenu", 2);
							
							exitDoor=4;
							
							
							
						}
						else {
							EncryptedPlayerPrefs.SetInt("NextMenu", 1);
					
							exitDoor=5;
						}
						
						Application.LoadLevel( exitDoor );
						
					}
					
					
					
					break;
				
				
				
				case "Invite":
					
					if(unclicked)
					if(placeToGo==0)
					if(Mathf.Abs( clickPos - unclickPos )< 10){
						tapSource.Play();
						currentButton.animation.Play();
						disableButtons = true;
						timer = Time.time;
						while(Time.time - timer < 1){
							yield return null;
						}
						disableButtons = false;
						
						thisFriend	=	(FriendCell)currentButton.GetComponent("FriendCell");
						
						FacebookInviteFriendWithId(thisFriend.myID);
						
						thisFriend.invited	=	true;
						
						// The invited friend's cell is refilled at once with the next friends from
						// the rotation.
						StartCoroutine(setupInviteCells());
					}
					
					break;
				
				case "Share":
					
					
					
					if(unclicked)
					if(placeToGo==0)
					if(Mathf.Abs( clickPos - unclickPos )< 10){
						tapSource.Play();
						currentButton.animation.Play();
						disableButtons = true;
						timer = Time.time;
						while(Time.time - timer < 1){
							yield return null;
						}
						disableButtons = false;
						
						
						thisFriend	=	(FriendCell)currentButton.GetComponent("FriendCell");
						FacebookShareMyScore(EncryptedPlayerPrefs.GetInt("BestScore"));
					}
					
					break;
				
				case "Remind":
					
					if(unclicked)
					if(placeToGo==0)
					if(Mathf.Abs( clickPos - unclickPos )< 10){
						tapSource.Play();
						currentButton.animation.Play();
						disableButtons = true;
						timer = Time.time;
						while(Time.time - timer < 1){
							yield return null;
						}
						disableButtons = false;
						
						thisFriend	=	(FriendCell)currentButton.GetComponent("FriendCell");
						FacebookRemindFriendWithId(thisFriend.myID);
					}
					
					
					break;
				
				case "Brag":
					
					if(unclicked)
					if(placeToGo==0)
					if(Mathf.Abs( clickPos - unclickPos )< 10){
						tapSource.Play();
						currentButton.animation.Play();
						disableButtons = true;
						timer = Time.time;
						while(Time.time - timer < 1){
							yield return null;
						}
						disableButtons = false;
						thisFriend	=	(FriendCell)currentButton.GetComponent("FriendCell");
						FacebookBragMyScoreToFriendId(EncryptedPlayerPrefs.GetInt("BestScore"),thisFriend.myID);
					}
					
					break;
				
				
				default:
					
					if(unclicked)
					if(placeToGo==0)
					if(Mathf.Abs( clickPos - unclickPos )< 10){
						tapSource.Play();
						currentButton.animation.Play();
						disableButtons = true;
						timer = Time.time;
						while(Time.time - timer < 1){
							yield return null;
						}
						disableButtons = false;
					}
					
					break;
				
			}
		}
	}
	
	
	// Math
	
	public virtual  float SNFloatLerp ( float from ,  float to ,  float howMuch ) {
		
		// Linear step from from toward to with howMuch clamped to 0..1: from 2, to 6, howMuch 0.25
		// gives 3.
		if (howMuch<0)
			return from;
			
		if (howMuch>1f)
			return to;
			
		return ((to - from) * howMuch) + from;
	}
	
	
	public virtual  void  setStatus ( string s){
		status.text	=	s;
	}
	
	// Facebook
	public virtual  void  FacebookLogin ( ) {
		FacebookManager.Login();
		setStatus("Logging in");
	}
	
	public virtual  void  FacebookGetFriends ( ) {
		FacebookManager.GetFriends();
		currentMessage.SetActiveRecursively(false);
		currentMessage	=	messageLoading;
		currentMessage.SetActiveRecursively(true);
		setStatus("Getting friends");
	}
	
	public virtual  void  FacebookGetTopScoresFor (int numberOfFriends ) {
		FacebookManager.GetTopScoresFor(numberOfFriends);
		setStatus("Getting scores");
	}
	public virtual  void  FacebookInviteFriendWithId (string id ) {
		FacebookManager.InviteFriendWithId(id);
		setStatus("Inviting");
	}
	public virtual  void  FacebookShareMyScore (int sco ) {
		FacebookManager.ShareMyScore(sco);
	}
	
	public virtual  void  FacebookRemindFriendWithId (string st ) {
		FacebookManager.RemindFriendWithId(st);
	}
	
	public virtual  void  FacebookBragMyScoreToFriendId (int sco, string st ) {
		FacebookManager.BragMyScoreToFriendId(sco,st);
	}
	
	
	
	/// <summary>
	/// Each handler that removes itself from its event runs once per subscription; a login success
	/// moves on to the friends request and shows the loading message.
	/// </summary>
	public virtual  void  OnLoginSuccess ( string message ) {
		
		Debug.Log("Logged in!");
		EventsManager.LogEvent("LoggedInFacebook");
		fb.loginSuccessfulEvent 						-= 	OnLoginSuccess;
		setStatus(message);
		FacebookGetFriends();
	}
	
	/// <summary>
	/// Success or failure of the score post both go on to fetch the top cellCount scores.
	/// </summary>
	public virtual  void  OnPostScoreSuccess ( ) {
		FacebookGetTopScoresFor(cellCount);
	}
	
	public virtual  void  OnPostScoreFailed ( ) {
		FacebookGetTopScoresFor(cellCount);
	}
	
	public virtual  void  OnLoginFailed ( string message ) {
		Debug.Log("Login failed!");
		fb.loginFailedEvent 							-= 	OnLoginFailed;
		setStatus(message);
		
		currentMessage.SetActiveRecursively(false);
		currentMessage	=	messageFailed;
		currentMessage.SetActiveRecursively(true);
	}
	
	
	
	/// <summary>
	/// Keeps the served id as ownID, which setupFriendCells compares against, and posts the saved
	/// BestScore.
	/// </summary>
	public virtual  void  OnInfoSuccess ( string message ) {
		Debug.Log("Got Info!");
		fb.infoSuccessfulEvent 							-= 	OnInfoSuccess;
		setStatus("got own Id!"+message);
		ownID	=	message;
		FacebookManager.PostScore(EncryptedPlayerPrefs.GetInt("BestScore"));
	}
	
	public virtual  void  OnInfoFailed ( string message ) {
		Debug.Log("Info Failed!");
		fb.infoFailedEvent 								-= 	OnInfoFailed;
		setStatus(message);
		
		currentMessage.SetActiveRecursively(false);
		currentMessage	=	messageFailed;
		currentMessage.SetActiveRecursively(true);
	}
	
	
	/// <summary>
	/// Only unsubscribes; the screen goes on from the info and score answers.
	/// </summary>
	public virtual  void  OnFriendsSuccess ( string message ) {
		Debug.Log("Got Friends!");
		fb.friendsFetchSuccessfulEvent 					-= 	OnFriendsSuccess;
	}
	
	public virtual  void  OnFriendsFailure ( string message ) {
		Debug.Log("Failed Friends!");
		fb.friendsFetchFailedEvent 	-=	OnFriendsFailure;
		setStatus("Friends failed "+message);
		
		currentMessage.SetActiveRecursively(false);
		currentMessage	=	messageFailed;
		currentMessage.SetActiveRecursively(true);
	}
	
	
	/// <summary>
	/// The scores answer fills the friend cells, then asks for up to 50 friends to invite.
	/// </summary>
	public virtual  void  OnScoresSuccess ( string message ) {
		Debug.Log("Got scores!");
		scores	=	(SimpleJSON.JSONArray)SimpleJSON.JSON.Parse(message);
		setStatus("Scores fetched!");
		StartCoroutine(setupFriendCells());
		
		FacebookManager.GetFriendsToInvite(50);
	}
	public virtual  void  OnScoresFailed ( string message ) {
		Debug.Log("Failed scores!");
		fb.scoresFetchFailedEvent 		-= 	OnScoresFailed;
		setStatus("Scores failed "+message);

		currentMessage.SetActiveRecursively(false);
		currentMessage	=	messageFailed;
		currentMessage.SetActiveRecursively(true);
		
	}
	
	
	/// <summary>
	/// The invite answer fills the invite cells and sets ready, which lets WorldFunctions move the
	/// list.
	/// </summary>
	public virtual  void  OnFriendsToInviteSuccess ( string message ) {

		Debug.Log("CENAS!!");
		
		invites	=	(SimpleJSON.JSONArray)SimpleJSON.JSON.Parse(message);
		setStatus("Invites fetched!");
		StartCoroutine(setupInviteCells());
		
		ready=true;
		
		
	}
	
	public virtual  void  OnInviteSuccess ( ) {
		Debug.Log("Invite success!");
		setStatus("Invite successful!");
	}
	
	public virtual  void  OnInviteFailed ( string message ) {
		Debug.Log("Failed to invite!");
		fb.inviteFailedEvent 		-= 	OnInviteFailed;
		setStatus("Invite failed "+message);
	}
}

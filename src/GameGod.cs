/*
 * Coordinates one level of an arcade space game: the camera, background scrolling, pause and
 * purchase dialogs, save data and the cycle of sections. Other scripts reach it through the static
 * instance field. Awake reads stored settings and builds randomizers and screen hit areas, Start
 * restores a saved run or loads the tutorial, and LateUpdate routes input and moves the camera and
 * background every frame. Play alternates between two kinds of scene: ActivateSpaceShipMode starts
 * CoinSectionStart, which tears down the current section and loads a coin section, and
 * ResetSection later loads the next numbered section, which reports back through NewSection and
 * RequireChick. While gameover is set during these swaps, physics queries return zero, and
 * progress is kept in EncryptedPlayerPrefs under SP_ or MP_ keys.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using System.Collections.Generic;
using System.Collections;

[Serializable]
public class GameGod : MonoBehaviour {
	/// <summary>
	/// When true, Awake stops early, so the randomizers, redAlertRenderer and rotationMaterialIDs
	/// are never set up; ReportEvent, ActivateArrow, DeactivateArrow, IdentifyMaterial and
	/// NewSection's chick setup return early in this mode.
	/// </summary>
	public bool menuVersion=false;
	public bool soundOff=false;
	public bool musicOff=false;
	private RaycastHit hit;
	public Transform theCamera;
	public Camera cameraOptions;
	public Camera guiCamera;
	public bool needTutorialSkill=false;
	public bool tutorialBloodMoney=false;
	public bool saveChick3=false;
	public bool saveChick2=false;
	public bool saveChick1=false;
	/// <summary>
	/// Built in Awake; each Randomize() result is used as an array index (chicks, hairs, colours)
	/// or as the number in a scene name (coin sections, sections).
	/// </summary>
	private Randomizer chickRandomizer;
	private Randomizer hairRandomizer;
	private Randomizer sectionRandomizer;
	private Randomizer coinSectionRandomizer;
	private Randomizer colorRandomizer;
	private Randomizer parachuteRandomizer;
	private Randomizer airDropRandomizer;
	public bool gameover=false;
	/// <summary>
	/// toParachute counts down completed sections until the next parachute pickup.
	/// _ToParachuteIndex counts parachutes used in the current four-section cycle, _LastToParachute
	/// holds the last delay chosen, and _FourSectionCount is the position in the cycle.
	/// ResetSection walks all four.
	/// </summary>
	private int toParachute;
	/// <summary>
	/// Exclusive upper bound for the int Random.Range calls, so a fresh delay is 1 to 3 sections.
	/// </summary>
	private int SECTION_ROUND=4;
	private int _LastToParachute;
	private int _ToParachuteIndex;
	private int _FourSectionCount;
	public bool saveMe=false;
	public ShopCamera shop;
	public TextMesh pauseTip;
	public Material planetRotation;
	public TutorialParallax theShop;
	private Vector3 lastCamPos;
	/// <summary>
	/// Set in Awake, so other scripts can reach this level's coordinator from their own Start
	/// onwards.
	/// </summary>
	[NonSerialized]
 	public static GameGod instance = null;
	public bool specialSun=false;
	public LensFlare lensFlare;
	public PhysicsBody parachute;
	public HelpKit helpKit;
	public Transform ball;
	public GameObject myCoinSection;
	public bool debugMode;
	public int sectionNumber;
	public int numberOfSections;
	public int testSection;
	public AudioListener allSound;
	/// <summary>
	/// The number of numbered section scenes passed to sectionRandomizer.
	/// </summary>
	private int availableSections=31;
	public bool cameraStable;
	/// <summary>
	/// Set when the no-argument ResetSection starts a transition and cleared when spaceship mode
	/// ends, so the coin-section-to-section reload runs once per coin section.
	/// </summary>
	private bool changedSection;
	/// <summary>
	/// Chicks still to rescue in the current section, set from numberOfSections and decremented by
	/// ChickSavedBy.
	/// </summary>
	private int chicksToSave;
	/// <summary>
	/// Chicks already placed by InsertChicks; CoinSectionStart resets it to 0.
	/// </summary>
	private int chicksInGame;
	/// <summary>
	/// How many spawn positions the current section has reported; also the next slot index into
	/// chickPositions.
	/// </summary>
	private int chicksCounter;
	public GameObject blackLayer;
	public GameObject loadingText;
	public KillCounter killCounter;
	
	private bool extraCoinSectionWork;
	private bool extraSectionWork;	
	public Transform sectionStart;
	/// <summary>
	/// Three candidate chick spawn points. An x of 5000 marks a slot that is empty or already used,
	/// and InsertChicks relies on this when it picks the leftmost slot.
	/// </summary>
	private Vector3[] chickPositions;

	public EnemyUFO[] enemyUFOs;
	/// <summary>
	/// Parallel to enemyUFOs: true while that UFO was activated for the current coin section, so
	/// ResetSection knows which ones to send away and deactivate.
	/// </summary>
	public bool[] enemyUFOsB;
	public GameObject[] enemyUFOsGO;
	public EnemyUFO enemyBazookaUFO;
	public GameObject enemyBazookaUFOGO;
	
	public ParticleSystem liquidParticles;



	public Transform player1GUI;
	public Transform player2GUI;
	public Transform rentCarBtn;

	/// <summary>
	/// Smallest orthographic size the camera settles to; Awake multiplies it by cameraDif on narrow
	/// screens.
	/// </summary>
	public float cameraZoom;

	private bool cameraStop=false;
	
	private bool bazookaShip=false;
	
	public Transform arrowT;
	public Vector3 arrowTarget;
	private Transform arrowOrigin;
	private float arrowFloat;
	private Vector3 arrowVector;
	private bool arrowUpdate=false;	




	public bool shootHoops=false;
	public bool shootHoops2=false;
	private Vector3 hoopsCameraVector = Vector3.zero;
	
	private Vector3 thisVector3;
	
	/// <summary>
	/// Horizontal lead of the camera ahead of player1 on a planet: 0.8 after a query with f ≥ 0 and
	/// -0.5 after a negative f.
	/// </summary>
	private float directionGoing;
	public Transform hairHolder;

	public Player player2;
	public Player player1;
	public Transform powT;
	public GameObject powG;
	
	public ParticleEmitter starField;
	public ParticleEmitter highSpeed;
	public Legend legend;
	
	public GameObject boom;
	public Transform boomT;


	/// <summary>
	/// True while the two-player camera frames both players. SinglePlayerCam clears it until
	/// player2 has been pulled back near player1.
	/// </summary>
	private bool multiCam=false;
	private Vector3 multiMidPoint;
	private float cameraSize;
	public bool multiplayer;	
	
	public Section section;
	
	private int thisInt;
	private int otherInt;
	
	public Material[] rotationMaterials;
	/// <summary>
	/// Per rotationMaterials entry, a count of users reported through ReportMaterial. LateUpdate
	/// scrolls only materials whose count is positive.
	/// </summary>
	private int[] rotationMaterialIDs;
	/// <summary>
	/// Per material, the mode passed to IdentifyMaterial. A value of 2 makes LateUpdate also scroll
	/// the _Texture3 offset, and ClearRotationMaterials resets it to 1.
	/// </summary>
	private int[] rotationMaterialN;	
	
	public Material asteroidrotation;
	public Material atmosphere;


	public Material parallax1mat;
	public Material parallax2mat;
	public Vector3 thisForce;
	public string[] tips;
	
	public Material nebulaParallax;
	private Material nebulaParallaxSun;
	public Material trail;
	
	public Renderer nebulaParallaxRenderer;
	
	/// <summary>
	/// SmoothDamp velocity state for the camera's x and size, zeroed whenever cameraState changes.
	/// </summary>
	private float thisVelocity=0;
	private float otherVelocity=0;
	
	/// <summary>
	/// Which camera rule ran last: 1 on a planet, 2 in the air moving right, 3 in the air moving
	/// left, 72 during a target cutscene.
	/// </summary>
	private int cameraState=0;
	
	public SpaceChick[] spaceChicks;
	
	public Transform[] chickHairs;
	
	/// <summary>
	/// Alternates between 0 and 1 in LateUpdate to split background work across frames. Awake also
	/// borrows it as a loop index and resets it to 0 afterwards.
	/// </summary>
	public int frameCounter=0;
	/// <summary>
	/// Frames counted since the last ReportCoins in LateUpdate.
	/// </summary>
	public int frameCounter2=0;
	
	public ShadowGod shadowGod;
	
	private float thisFloat;
	private float otherFloat;
	
	private Vector2 thisVector2;
	
	private Color thisColor;
	
	public Transform parallaxLayer;
	public Transform parallaxLayer2;
	
	public bool spaceshipMode=false;
	
	/// <summary>
	/// While true, the single-player camera follows myTarget or myTargetVector through
	/// TargetCamWork instead of following player1.
	/// </summary>
	private bool targetCutscene=false;
	private Transform myTarget;
	private Vector3 myTargetVector;
	/// <summary>
	/// When true, TargetCamWork keeps myTargetVector fixed instead of reading myTarget.position
	/// every frame.
	/// </summary>
	private bool vectorFocus=false;
	private bool midPoint=false;
	/// <summary>
	/// Zoom-out factor for screens narrower than 3:2, equal to 1.5 divided by the aspect; 1 on
	/// wider screens.
	/// </summary>
	private float cameraDif;
	
	private float starsOffset=0;
	
	/// <summary>
	/// Screen width over height, used to turn orthographic size into half the visible width.
	/// </summary>
	private float sizeRatio;

	/// <summary>
	/// Tint offset currently added to sunColor; it eases toward spaceColors[currentSpaceColor]
	/// every frame.
	/// </summary>
	private Color lastColor;
	private Color sunColor;
	
	/// <summary>
	/// After Awake, entry 0 is black and entries 1 to 8 hold their difference from the original
	/// entry 0, so each one acts as an offset added to sunColor.
	/// </summary>
	public Color[] spaceColors; 
	
	private int currentSpaceColor=0;
	
	public AudioClip explosionSound;
	
	public bool killCam=false;
	
	public Transform[] levelLimit;
	
	private bool airdropParadise=false;

	public GameObject continueGift;
	public GameObject continueGO;
	/// <summary>
	/// KillCam polls this every frame and goes on once it turns false.
	/// </summary>
	public bool waitForContinue=false;
	
	public AudioSource audioSource;
	public AudioSource audioSourceMisc;
	public AudioClip stopMusic;
	public AudioClip slowMotion;
	
	
	public GameObject redAlert;
	private MeshRenderer redAlertRenderer;

	public InGameMenus menuGod;

	
	public Transform pauseTransform;
	/// <summary>
	/// On-screen position of the pause panel; while hidden, the panel sits 1000 units above it.
	/// </summary>
	private Vector3 pausePosition;
	
	public GameObject pauseMenu;
	public GameObject pauseButton1;
	public GameObject pauseButton2;
	public GameObject pauseButton3;

	/// <summary>
	/// Checked by PauseGame, PauseGame2, pauseToGetBox, pauseToBuy, Continue and OpenSecondContinue
	/// to refuse a second pause, and by SlowMoCameraFocus.
	/// </summary>
	[NonSerialized]
	public static bool gamePaused;

	/// <summary>
	/// Stops PauseGame2 from running again until UnpauseGame clears it.
	/// </summary>
	private bool myPauseGame=false;
	/// <summary>
	/// Time scale in force before a pause; UnpauseGame restores it, which brings back slow motion
	/// or normal speed.
	/// </summary>
	private float lastTimeScale;

	public GameObject pause1;
	public GameObject pause2;
	
	public GameObject loading2;

	/// <summary>
	/// Music volume from the inspector; every pause halves it.
	/// </summary>
	private float defaultVolume;
	

	private Transform pauseButton;
	
	public int powersOwned=0;
	
	public Missions missions;
	/// <summary>
	/// Holds player1.coinsN when a coin section starts; DeactivateSpaceShipMode turns it into the
	/// coins gained since then.
	/// </summary>
	private float missionFloat;
	public Letter letter;
	
	public bool hasWord;
	
	public Transform backGround;
	
	public GameObject sunLight;
	public bool HD=false;
	
	
	public TextMesh difText;
	public MeshRenderer difMat;
	public string[] difScale;
	public Color[] difColors;
	
	
	public SpaceShip ship;

	public GameObject rentCarLt;
	public GameObject rentCarRb;

	/// <summary>
	/// When true, LateUpdate hands input to menuGod instead of uiManager.
	/// </summary>
	private bool menusActive=false;

	public BuyDlg buydlg;
	public int buyType;
	public int buyPrice;
	public string buyName;
	public int buyBoxType;
	public bool justBuy;
	public bool isBuying;
	public BuyTips buyTips;
	public Transform[] tipHitLs;
	public Transform[] tipHitRs;

	public bool gettingBox;
	public int boxResult;
	public GameObject kjbxSure;
	public TextMesh kjbxSureText;
	public KjbxMgr kjbx;
	
	public bool firstBL=false;
	
	public NewBuyTips newBTPS;
	
	public SkillSlot sSlot;
	
	public RCShow rcBtn;
	
	public int chickSavedNum=0;
	
	public XszyMgr xszy;
	
	public bool caught=false;
	
	public ConfirmBuyDlg cnfmbd;
	public ConfirmBuyDlgTip cnfmbdTip;
	
	public GameQuitDlg gamequitdlg;
	
	public bool isBeginPlaying=false;
	
	public bool isShowDoubleJumped=false;
	public bool isShowBloodMoneyed=false;
	public bool isShowLevelClear=false;
	public bool isNotShowBCDJ=false;
	public bool isNotShowHXHB=false;
	public bool isNotShowZYYB=false;
	public bool isNotShowTJZ=false;
	public int isNotShowType=0;
	
	public GameUIEventManager uiManager;
	public Camera menuCamera;
	
	public bool isAddCoinsTip=false;
	public bool isShowBox=false;
	public AddCoinsTip addCoinsTip;
	
	public bool clickNodeEnable=false;
	public bool clickPauseEnable=false;
	public bool isInGame=false;
	public bool enterStoreClicked=false;
	public bool buttonNodeClicked=false;
	
	public bool canShowBzdj=true;

	public GameObject festivalGiftPage;
	
	public virtual void PlaceLetter(Vector3 v){
		letter.Place(v);
	}
	
	public virtual void SetClickNodeEnable(bool b){
		clickNodeEnable = b;
	}
	
	public virtual bool GetClickNodeEnable(){
		return clickNodeEnable;
	}
	
	public virtual void SetClickPauseEnable(bool b){
		clickPauseEnable = b;
	}
	
	public virtual bool GetClickPauseEnable(){
		return clickPauseEnable;
	}
	
	public virtual int HowManyLetters(){
		return letter.howMany;
	}
	

	/// <summary>
	/// Reads stored settings and builds per-level state.
	/// </summary>
	public void Awake() {
		// Normal play runs at double speed. Leaving spaceship mode sets 2 again, and the end of a
		// load sets 1.8.
		Time.timeScale=2f;
		// The first parachute comes after 1 to 3 sections, because the int overload of Range
		// excludes SECTION_ROUND.
		toParachute=UnityEngine.Random.Range(1,SECTION_ROUND);
		_ToParachuteIndex=1;
		_LastToParachute=toParachute;
		_FourSectionCount=0;
		
		defaultVolume=audioSource.volume;

		Application.backgroundLoadingPriority=ThreadPriority.High;
		instance = this;
		gamePaused = false; // static: a run left from the pause menu leaves it set
		
		// The skill slot is shown only when no missions loading screen is in progress; this also
		// sets isBeginPlaying, which several show methods require.
		if(MissionsLoading.instance == null || !MissionsLoading.instance.beginMissionsLoading) {
			isBeginPlaying = true;
			ShowSSlot();
		}
		
		// In the menu version nothing below runs.
		if(menuVersion)
			return;
		
		if(EncryptedPlayerPrefs.GetInt("HD") == 1)
			HD = true;
		else
			HD = false;
		
		
		if(HD) {
			backGround.localScale = backGround.localScale * 1.14f;
			sunLight.active=true;
		}
		
		if(EncryptedPlayerPrefs.GetInt("musicOff")==1)
			musicOff=true;
		
		if(EncryptedPlayerPrefs.GetInt("soundOff")==1)
			soundOff=true;

		// A stored word other than "none" is passed to letter.theWord, and hasWord is set.
		if(EncryptedPlayerPrefs.GetString("currentMission_Word")!="none")
		{
			hasWord=true;
			letter.theWord=EncryptedPlayerPrefs.GetString("currentMission_Word");
		}
		
		// The pause panel starts 1000 units above its place. PauseGame moves it back and
		// UnpauseGame hides it again.
		pausePosition = pauseTransform.position;
		pauseTransform.position = pausePosition + new Vector3(0, 1000, 0);		
		
		// Two players use the pause2 button and one player uses pause1. pauseButton records
		// whichever is visible, so its screen rectangle can be measured next.
		if(EncryptedPlayerPrefs.GetInt("multiplayer")==1)
		{
			multiplayer=true;
			pause2.active=true;
			pause1.active=false;
			pauseButton = pause2.transform;
			
			ReportEvent(999,2);
			
		}
		else
		{
			pause1.active=true;
			pause2.active=false;
			pauseButton = pause1.transform;
		}
		
		
		// This must come after pauseButton is chosen above, because it measures that transform.
		CalculatePauseAndInformPlayers();
		
		
		// Replaces any inspector-assigned misc source with a fresh AudioSource on this object.
		audioSourceMisc = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		
		// All three slots start at x = 5000, the empty marker that InsertChicks skips.
		chickPositions = new Vector3[3];
		chickPositions[0].x=5000;
		chickPositions[1].x=5000;
		chickPositions[2].x=5000;
		
		
		if(!menuVersion)
		{
			redAlertRenderer=(MeshRenderer)redAlert.renderer;
			redAlert.animation["shipAlert"].speed=2.6f;
		}	
		
		// Caches each UFO's GameObject for later toggling, with every active flag starting false.
		// The two arrays match enemyUFOs in length.
		enemyUFOsGO = new GameObject[enemyUFOs.Length];
		enemyUFOsB = new bool[enemyUFOs.Length];
		frameCounter=0;
		while(frameCounter<enemyUFOsGO.Length) {
			enemyUFOsGO[frameCounter] = enemyUFOs[frameCounter].gameObject;
			enemyUFOsB[frameCounter]=false;
			frameCounter++;
		}
		enemyBazookaUFOGO = enemyBazookaUFO.prefabGameObject;

		cameraOptions.useOcclusionCulling=false;
		useGUILayout=false;
		
		
		chickRandomizer = new Randomizer(spaceChicks.Length,3);

		parachuteRandomizer = new Randomizer(7,3);
		colorRandomizer = new Randomizer(spaceColors.Length,5);
		hairRandomizer = new Randomizer(chickHairs.Length,3);
		
		coinSectionRandomizer = new Randomizer(25,23);
		
		airDropRandomizer = new Randomizer(3,3);
		


		// Its results become the number in the "Section N" scene names that the no-argument
		// ResetSection loads.
		sectionRandomizer = new Randomizer(availableSections,20,"sectionsUse");
		
		
		Physics.IgnoreLayerCollision(16,19,true);
		
		lastCamPos = theCamera.position;
		
		rotationMaterialIDs = new int[rotationMaterials.Length];
		rotationMaterialN = new int [rotationMaterials.Length];
		
		
		frameCounter=1;
		// Turns entries 1 to 8 into offsets from entry 0 and then sets entry 0 to black, so the
		// array must hold at least nine colours. Alpha is not changed. Example: with entry 0 at
		// (0.2, 0.1, 0.3) and entry 3 at (0.5, 0.1, 0.4), entry 3 becomes (0.3, 0, 0.1).
		while(frameCounter<9){
			spaceColors[frameCounter].r=spaceColors[frameCounter].r-spaceColors[0].r;
			spaceColors[frameCounter].g=spaceColors[frameCounter].g-spaceColors[0].g;
			spaceColors[frameCounter].b=spaceColors[frameCounter].b-spaceColors[0].b;
			frameCounter++;
		}
		
		lastColor=new Color(0,0,0);
		spaceColors[0]=lastColor;
		
		
		frameCounter=0;
		
		// More than 5 sections gives 3 chicks, 3 to 5 sections gives 2, and fewer gives 1. For
		// example, numberOfSections 4 gives 2. ResetSection uses the same thresholds.
		chicksToSave = 1;
		if(numberOfSections>5)
			chicksToSave = 3;
		else if(numberOfSections>2)
			chicksToSave = 2;
		else
			chicksToSave = 1;
		

		// Places the two level-limit bars so their inner edges sit at ±1.25 × cameraZoom. With
		// cameraZoom 2 and a bar 1 unit tall, the top bar's centre goes to y = 3 and the bottom
		// bar's to y = -3. This uses cameraZoom before the cameraDif scaling below.
		float tempFloat = cameraZoom * 1.25f + levelLimit[0].lossyScale.y *0.5f;
		Vector3 tempV = levelLimit[0].position;
		tempV.y = tempFloat;
		levelLimit[0].position = tempV;
		tempFloat = cameraZoom * -1.25f - levelLimit[1].lossyScale.y *0.5f;
		tempV = levelLimit[1].position;
		tempV.y =tempFloat;
		levelLimit[1].position = tempV;
		
		// Below aspect 1.5 the view is widened by zooming out. On a 4:3 screen, cameraDif = 1.5 /
		// 1.333 = 1.125, so the GUI pieces shrink by that factor and cameraZoom grows by it.
		if(cameraOptions.aspect >= 1.5f){
			cameraDif = 1;
		}
		else{
			cameraDif = 1.5f/cameraOptions.aspect;
			player1GUI.localScale /= cameraDif;
			player2GUI.localScale /= cameraDif;
			rentCarBtn.localScale /= cameraDif;
		}
		
		
		cameraZoom *= cameraDif;
		
		
		if(multiplayer)
		{
			player1GUI.localScale *= 0.95f;
			player2GUI.localScale *= 0.95f;
			rentCarBtn.localScale *= 0.95f;
		}
		
		
		if(musicOff)
			audioSource.mute=true;
			
			
		// Screen-space rectangles for the rent car button and the tip areas are pushed into both
		// players, which test touches against them.
		CalculateRentCarAndInformPlayers();
		CalculateTipsHit();
		
		// Expects an object tagged Shop with a ShopCamera component in the scene. The store view
		// is switched off for play.
		shop = (ShopCamera)GameObject.FindWithTag("Shop").GetComponent("ShopCamera");
		shop.StoreOff2();
		
		firstBL=true;
		
		resetSavedChicks();
		needTutorialSkill=false;
		tutorialBloodMoney=false;
		
		liquidParticles.playbackSpeed=0.5f;
	}
	
	/// <summary>
	/// Shows the tip of the first of mission objectives 1 to 4 that has a non-empty tip and is not
	/// complete. The loop stops at that one, and if none qualifies a random entry from tips is
	/// shown instead.
	/// </summary>
	public virtual void SetPauseTip(){
		
		bool setTip=false;
		
		for(int i=1;i<=4&&!setTip;i++)
			if(EncryptedPlayerPrefs.GetString("currentMission_Obj"+i+"_Tip")!=string.Empty && EncryptedPlayerPrefs.GetInt("currentMission_Obj"+i+"_complete")!=1)
			{
				pauseTip.text = EncryptedPlayerPrefs.GetString("currentMission_Obj"+i+"_Tip");
				setTip=true;
			}
					

		if(!setTip)
			pauseTip.text = tips[UnityEngine.Random.Range(0,tips.Length)];	
	}
	
	public virtual void DeactiveThem(){
		player1.PauseMe(true);
		if(multiplayer)
			player2.PauseMe(true);
	}
	
	public virtual void ActiveThem(){
			player1.PauseMe(false);
		if(multiplayer)
			player2.PauseMe(false);
	}
	
	/// <summary>
	/// Puts both players at a fixed spot and the camera 10 units to its left. lastCamPos gets the
	/// same x, so the next LateUpdate sees no camera movement and the parallax layers do not jump.
	/// </summary>
	public virtual void SmallerSectionPosition(){
		Vector3 tempVector = new Vector3(-15.99618f,0.1377544f,0);
					StartCoroutine(player1.OverridePosition(tempVector));
					if(multiplayer)
						StartCoroutine(player2.OverridePosition(tempVector));	
						
					Vector3 tempVector3 = theCamera.position;
					tempVector3.x=tempVector.x-10;
					theCamera.position=tempVector3;
					lastCamPos.x = tempVector.x-10;
		
	}

	
	
	/// <summary>
	/// Mutes every AudioSource that exists now, then unmutes the music source unless music is off.
	/// Sources loaded later are not affected, so this is called again after each scene load when
	/// soundOff is set.
	/// </summary>
	public virtual void ShutUp(){
		foreach(AudioSource obj in GameObject.FindObjectsOfType(typeof(AudioSource))) {
				obj.mute=true;
	        }
			
			if(!musicOff)
				audioSource.mute=false;
	}
	
	/// <summary>
	/// Sets every material's user count to 0 and its mode to 1. No background material scrolls
	/// until the newly loaded section reports its materials again.
	/// </summary>
	public virtual void ClearRotationMaterials(){
		for(int i=0; i<rotationMaterialIDs.Length; i++)
		{
			rotationMaterialIDs[i]=0;
			rotationMaterialN[i]=1;
		}
	}
	

	public virtual void FinalLoading() {
		loading2.SetActiveRecursively(true);
		isShowLevelClear = false;
		allSound.enabled = false;
	}

	/// <summary>
	/// Runs after Awake, so the multiplayer flag and other settings read from preferences are
	/// already in place.
	/// </summary>
	public virtual void Start() {
		missions.ResetMissionProgress();
		useGUILayout=false;
		
		StartCoroutine(legend.ShowLegend(1));
		parachute.myGameObject.SetActiveRecursively(false);
		
		arrowVector.z = arrowT.position.z;
		
		// Both values are floats before the division, so the ratio keeps its fraction; for
		// example, 1920 / 1080 gives about 1.78.
		thisFloat = Screen.width;
		otherFloat = Screen.height;
		
		sizeRatio = thisFloat/otherFloat;
		
		Application.targetFrameRate=1000;
		
		Application.runInBackground=true;
		
		if(multiplayer)
		{
			player2.gameObject.SetActiveRecursively(true);
			player2GUI.gameObject.SetActiveRecursively(true);
			
			multiCam = true;
		}
		
		// Pre-simulates the star field for 5 seconds so it is already filled on the first frame.
		starField.Simulate(5.0f);
		
		
		player1.multiplayer = multiplayer;
		player2.multiplayer = multiplayer;
				
		nebulaParallaxSun = nebulaParallaxRenderer.material;
		
		arrowVector.z = arrowT.position.z;
		thisColor = nebulaParallaxSun.color;
		sunColor = thisColor;
		
		directionGoing=0.5f;
		
		currentSpaceColor = 0;
		
		// Saved runs are not restored in either hoops mode.
		if(!shootHoops && !shootHoops2)
			CheckForProgress();
		
		// A tutorial flag of 0 loads the Tutorial scene in place of the current section. The three
		// saveChick flags stay off until ResetSection clears needTutorialSkill.
		if(EncryptedPlayerPrefs.GetInt("tutorial")==0) {
			StartCoroutine(ResetSection("Tutorial"));
			needTutorialSkill=true;
			saveChick3=false;
			saveChick2=false;
			saveChick1=false;
			
			player1.TutArrow();
		}
		else {
			player1.NoTutArrow();
			if(!needTutorialSkill) {
				saveChick3=true;
				saveChick2=true;
				saveChick1=true;
			}
		}
		
		
		
		// A non-zero testSection also loads that numbered section, even when the tutorial load
		// above was started.
		if(testSection!=0)
			StartCoroutine(ResetSection(testSection));
		
		section.planetChick.Initiate(chicksToSave);
		
		// The three extra hearts are granted only at the very start, when no section has been
		// completed yet.
		if(EncryptedPlayerPrefs.GetInt("3hearts_Flag")==1&&numberOfSections==0)
		{
			player1.heartsN = player1.heartsN + 3;
			player1.UpdateHeartsGUI();
		}
		
		if(soundOff)
			ShutUp();
		
		
		SetDifficulty();
		
		System.GC.Collect();
		StartListen();
	}
	
	/// <summary>
	/// Sends the displayed coin total (coinsNfake) as event 2, summed over both players in
	/// multiplayer.
	/// </summary>
	public virtual void ReportCoins(){
		if(multiplayer)
			ReportEvent(2,0,0,player1.coinsNfake+player2.coinsNfake);
		else
			ReportEvent(2,0,0,player1.coinsNfake);
	}
	
	public virtual void IAmShip(SpaceShip t){
		ship=t;
	}
	
	
	public virtual void LegendTurnOff(){
		legend.TurnOff();
	}
	
	/// <summary>
	/// Opens the continue gift offer through the menu system. Like the pause entry points, it
	/// refuses while paused or while the loading text is showing.
	/// </summary>
	public virtual void Continue(){
		if(gamePaused || loadingText.active) //Dont allow pause during loading.
			return;
		ActivateMenu(1);
		continueGift.SetActiveRecursively(true);
		legend.TurnOff();
	}
	
	public virtual void OpenSecondContinue(){
		if(gamePaused || loadingText.active) //Dont allow pause during loading.
			return;
		
		ActivateMenu(1);
		continueGO.SetActiveRecursively(true);
		
		legend.TurnOff();
	}
	
	/// <summary>
	/// Full pause with the pause menu. Mission popups, the tip and the mission list are refreshed
	/// even when the pause is refused. The time scale in force is kept in lastTimeScale so
	/// UnpauseGame can restore it.
	/// </summary>
	public virtual void PauseGame(){
		Debug.Log("GameGod PauseGame");
		ReportCoins();
		missions.ClosePopup();
		SetPauseTip();
		missions.RefreshListToShow();
		if(gamePaused || loadingText.active) //Dont allow pause during loading.
			Debug.Log("Pause before in function PauseGame()");
		else{
			if(multiplayer)
			{
				pause2.active=false;
				player2.PauseMe(true);
			}
			else
				pause1.active=false;
			
			player1.PauseMe(true);
			ActivateMenu(1);
			audioSource.volume = defaultVolume*0.5f;
			lastTimeScale = Time.timeScale;
			Time.timeScale = 0;
			
			blackLayer.active=true;
			
			
			//Pause Menu On
			pauseTransform.position = pausePosition;
			pauseMenu.active = true;
			pauseMenu.animation.Play();
			pauseButton1.active = true;
			pauseButton2.active = true;
			pauseButton3.active = true;
			gamePaused=true;
			
			legend.TurnOff();
			
			// A culling mask of 0 makes the menu camera render nothing while paused; UnpauseGame
			// sets it back to layer 28 alone.
			menuCamera.cullingMask=0;
			
		}
	}
	
	/// <summary>
	/// Freezes time and the players without showing the pause menu or the black layer; the festival
	/// gift and rent car pages use it. myPauseGame blocks a repeat call until UnpauseGame runs.
	/// </summary>
	public virtual void PauseGame2() {
		Debug.Log("GameGod PauseGame2");
		if(myPauseGame)
			return;
			
		ReportCoins();
		missions.ClosePopup();
		SetPauseTip();
		missions.RefreshListToShow();
		if(gamePaused || loadingText.active) //Dont allow pause during loading.
			return;
		
		myPauseGame = true;
		if(multiplayer)
		{
			pause2.active=false;
			player2.PauseMe(true);
		}
		else
			pause1.active=false;
		player1.PauseMe(true);
		
		audioSource.volume = defaultVolume*0.5f;
		lastTimeScale = Time.timeScale;
		Time.timeScale = 0;
		
		gamePaused=true;
		
		legend.TurnOff();
	}
	
	
	/// <summary>
	/// Pauses like PauseGame2 but through the menu system, then either opens the box right away or
	/// shows the kjbx dialog, depending on the HasBuyKJBX preference.
	/// </summary>
	public virtual void pauseToGetBox() {
		ReportCoins();
		missions.ClosePopup();
		SetPauseTip();
		missions.RefreshListToShow();
		if(gamePaused || loadingText.active) //Dont allow pause during loading.
			return;
		if(multiplayer)
		{
			pause2.active=false;
			player2.PauseMe(true);
		}
		else
			pause1.active=false;
		player1.PauseMe(true);
		
		ActivateMenu(1);
		audioSource.volume = defaultVolume*0.5f;
		lastTimeScale = Time.timeScale;
		Time.timeScale = 0;
		
		gamePaused=true;
		
		
		//是否已经购买过神秘大礼
		if(EncryptedPlayerPrefs.GetInt("HasBuyKJBX", 0) == 1) { 
			//已购买过时直接开箱
			kjbxSure.SetActiveRecursively(true);
			// The int overload excludes 6, so the result is 1 to 5; it is stored in boxResult and
			// named in the confirm text.
			int boxType = UnityEngine.Random.Range(1,6);
			boxResult = boxType;
			kjbxSureText.text = "恭喜获得"+player1.GetPowerNameFromIndex(boxType);
		} else {
			kjbx.show();
			legend.TurnOff();
			
			menuCamera.cullingMask=0;
		}
	}
	
	public virtual void round() {
			kjbx.round();
	}
	
	/// <summary>
	/// Works only on top of an existing pause. It records the type and name that getBuyItemString
	/// reads later.
	/// </summary>
	public virtual void showBuyDlgInPause(string name, int type){
		if(!gamePaused)
			return;
		
		buyType = type;
		buyName = name;
		buydlg.show(name);
	}
	
	/// <summary>
	/// Selects the store item that matches type through getBuyItemString and runs the store's
	/// purchase flow without pausing.
	/// </summary>
	public virtual void BuyItem(string name, int type) {
		Debug.Log("GameGod ====== BuyItem     name : " + name + "      type : " + type);
		buyType = type;
		buyName = name;
		
		string item = getBuyItemString();
		setThisShopItem(item);
		ShoppingBehavior();
	}

	/// <summary>
	/// Pauses and opens a dialog: the quit dialog for type 23, otherwise the purchase dialog for
	/// the given item. gamePaused is set only after the dialog is shown.
	/// </summary>
	public virtual void pauseToBuy(string name, int type) {
		ReportCoins();
		missions.ClosePopup();
		SetPauseTip();
		missions.RefreshListToShow();
		if(gamePaused || loadingText.active) //Dont allow pause during loading.
			return;
		if(multiplayer)
		{
			pause2.active=false;
			player2.PauseMe(true);
		}
		else
			pause1.active=false;
		player1.PauseMe(true);
		
		ActivateMenu(1);
		audioSource.volume = defaultVolume*0.5f;
		lastTimeScale = Time.timeScale;
		Time.timeScale = 0;
		
		// Type 23 shows gamequitdlg and leaves buyType and buyName unchanged.
		if(type == 23) {
			gamequitdlg.show();
		} else {
			buyType = type;
			buyName = name;
			buydlg.show(name);
		}
		
		gamePaused=true;
		
		legend.TurnOff();
	}
	
	/// <summary>
	/// Undoes any of the pause variants. It hides the pause menu and every dialog whichever was
	/// shown, restores lastTimeScale and the volume, clears both pause flags and re-enables layer
	/// 28 on the menu camera. When the game is not paused it only logs.
	/// </summary>
	public virtual void UnpauseGame() {
		Debug.Log("UnpauseGame");
		if(!gamePaused)
			Debug.Log("not paused before");
		else{
			if(multiplayer)
			{
				pause2.active=true;
				player2.PauseMe(false);
			}
			else
				pause1.active=true;
			player1.PauseMe(false);
			
			//Pause Menu Off
			DeactivateMenu();
			
			Time.timeScale = lastTimeScale;
			Debug.Log("Current timeScale = " + Time.timeScale);
			
			blackLayer.active=false;
			
			pauseTransform.position = pausePosition + new Vector3(0, 1000, 0);
			pauseMenu.animation.Stop();
			pauseMenu.active = false;
			pauseButton1.active = false;
			pauseButton2.active = false;
			pauseButton3.active = false;
			
			
			audioSource.volume = defaultVolume;
			
			
			buydlg.hide();
			if(gamequitdlg!=null)
				gamequitdlg.hide();
			kjbx.hide();
			gamePaused=false;
			myPauseGame = false;

			menuCamera.cullingMask=(1 << 28);
		}
	}
	
	/// <summary>
	/// Converts the pause button's edges to screen pixels and packs them as (left x, bottom y,
	/// right x) into one Vector3 that both players receive as pausePos. The left edge is the centre
	/// minus half the lossy width, the right edge adds the full width to that, and the bottom is
	/// the centre minus half the height.
	/// </summary>
	public virtual void CalculatePauseAndInformPlayers(){
		Vector3 pTransform = pauseButton.position;
		pTransform.x = pTransform.x - (pauseButton.lossyScale.x *0.5f) ;
		
		Vector3 posLeft = guiCamera.WorldToScreenPoint(new Vector3(pTransform.x,pauseButton.position.y, pauseButton.position.z));
		
		pTransform.x = pTransform.x + pauseButton.lossyScale.x;
		
		Vector3 posRight = guiCamera.WorldToScreenPoint(new Vector3(pTransform.x,pauseButton.position.y, pauseButton.position.z));

		pTransform.y = pTransform.y - (pauseButton.lossyScale.y *0.5f);
		
		Vector3 posUnder = guiCamera.WorldToScreenPoint(new Vector3(pauseButton.position.x,pTransform.y, pauseButton.position.z));
		
		pTransform = new Vector3(posLeft.x, posUnder.y, posRight.x);
	
		player1.pausePos = pTransform;
		
		player2.pausePos = pTransform;
	}
	
	/// <summary>
	/// Converts two corner markers of the rent car button to screen space and gives both players
	/// the same top-left and bottom-right points.
	/// </summary>
	public virtual void CalculateRentCarAndInformPlayers(){
		Vector3 posLeft = rentCarLt.transform.position;
		
		Vector3 posRight = rentCarRb.transform.position;
		
		posLeft = guiCamera.WorldToScreenPoint(posLeft);
		
		posRight = guiCamera.WorldToScreenPoint(posRight);
		
		player1.ltPos = new Vector2(posLeft.x, posLeft.y);
		player1.rbPos = new Vector2(posRight.x, posRight.y);
		
		player2.ltPos = new Vector2(posLeft.x,posLeft.y);
		player2.rbPos = new Vector2(posRight.x, posRight.y);
	}
	
	/// <summary>
	/// Does the same conversion for each tip area. tipHitRs and both players' tip arrays must be at
	/// least as long as tipHitLs.
	/// </summary>
	public virtual void CalculateTipsHit(){
		for(int i=0;i<tipHitLs.Length;i++)
		{
			Vector3 posLeft = tipHitLs[i].position;
			Vector3 posRight = tipHitRs[i].position;
			
			posLeft = guiCamera.WorldToScreenPoint(posLeft);
			posRight = guiCamera.WorldToScreenPoint(posRight);
			
			player1.tipHitLs[i] = new Vector2(posLeft.x,posLeft.y);
			player1.tipHitRs[i] = new Vector2(posRight.x,posRight.y);
			
			player2.tipHitLs[i] = new Vector2(posLeft.x,posLeft.y);
			player2.tipHitRs[i] = new Vector2(posRight.x,posRight.y);
			
		}
	}
	
	
	/// <summary>
	/// Sets the camera lead used on planets: 0.8 for f ≥ 0 and -0.5 for negative f, so the view
	/// sits further ahead when moving right.
	/// </summary>
	public virtual void InformDirection(float f){
		 
		
		if(f>=0)
			directionGoing=0.8f;
		else
			directionGoing=-0.5f;
	}
	
	
	/// <summary>
	/// Returns the force the current section applies at pos, or zero while gameover is set during
	/// section swaps. The sign of f also updates directionGoing, so each call steers the camera
	/// lead.
	/// </summary>
	public virtual Vector3 PhysicsHere(Vector3 pos, float f, Vector3 wh, Transform myPlanet){
		
		
		if(gameover)
			return Vector3.zero;
		
		thisForce = new Vector3(0.0f,0.0f,0.0f);
		
		if(f>=0)
			directionGoing=0.8f;
		else
			directionGoing=-0.5f;
		
		thisForce = thisForce + section.FirstPhysicsHere(pos,wh,myPlanet);

		return thisForce;
	}
	
	/// <summary>
	/// Works like the overload above but asks section.PhysicsHere with the longJump flag.
	/// </summary>
	public virtual Vector3 PhysicsHere(Vector3 pos, float f, bool longJump){
		
		
		if(gameover)
			return Vector3.zero;
		
		thisForce = new Vector3(0.0f,0.0f,0.0f);
		
		if(f>=0)
			directionGoing=0.8f;
		else
			directionGoing=-0.5f;
		
		thisForce = thisForce + section.PhysicsHere(pos,longJump);
		
		return thisForce;
	}
	
	/// <summary>
	/// Objects feel no section force in spaceship mode or during the kill camera. Enemies, handled
	/// by the next method, are exempt only in spaceship mode.
	/// </summary>
	public virtual Vector3 PhysicsHereObj(Vector3 pos){
		if(gameover)
			return Vector3.zero;
		else if(spaceshipMode || killCam)
			return new Vector3(0.0f,0.0f,0.0f);
		
		thisForce = new Vector3(0.0f,0.0f,0.0f);
		thisForce = thisForce + section.PhysicsHereObj(pos);
		
		return thisForce;
	}
	
	public virtual Vector3 PhysicsHereEnemy(Vector3 pos){
		if(gameover)
			return Vector3.zero;
		else if(spaceshipMode)
			return new Vector3(0.0f,0.0f,0.0f);
		
		thisForce = new Vector3(0.0f,0.0f,0.0f);
		thisForce = thisForce + section.PhysicsHereEnemy(pos);
		
		return thisForce;
	}
	
	/// <summary>
	/// Moves the off-screen pointer toward the chick. arrowFloat is 80% of the view's half-width
	/// (orthographic size × width/height × 0.8). If the target lies beyond that, the arrow is
	/// clamped to the edge and its y is set 80% of the way from the target's y toward the camera's;
	/// otherwise the arrow sits on the target. It eases 6% per frame, points from player1 toward
	/// the target, and hides once arrowOrigin is within 1.2 units of the target in x.
	/// </summary>
	public virtual void ArrowUpdate(){
			arrowFloat = cameraOptions.orthographicSize*sizeRatio;
			arrowFloat *= 0.8f;
		if(arrowTarget.x < theCamera.position.x - arrowFloat) {
			arrowVector.x = theCamera.position.x - arrowFloat;
			arrowVector.y = (theCamera.position.y - arrowTarget.y) * 0.8f + arrowTarget.y;
		}
		else if(arrowTarget.x > theCamera.position.x + arrowFloat) {
			arrowVector.x = theCamera.position.x + arrowFloat;
			arrowVector.y = (theCamera.position.y - arrowTarget.y) * 0.8f + arrowTarget.y;
		}
		else {
			arrowVector.x = arrowTarget.x;
			arrowVector.y = arrowTarget.y;
		}
		
		arrowT.position = SNVector3Lerp(arrowT.position, arrowVector, 0.06f);
		
		arrowT.rotation = Quaternion.LookRotation(new Vector3(0,0,1), arrowTarget - player1.myTransform.position);
		
		if(Mathf.Abs(arrowOrigin.position.x - arrowTarget.x) < 1.2f) {
			arrowUpdate = false;
			arrowT.position = arrowT.position + new Vector3(0,100,0);
		}
	}
	
	/// <summary>
	/// Aims the arrow at the section's chick. If the arrow is not already moving, it first jumps to
	/// the origin's x and y while keeping its own z. Updating starts only when origin and target
	/// are more than 1.2 units apart in x.
	/// </summary>
	public virtual void ActivateArrow(Transform t){
		if(menuVersion)
			return;
		
		arrowOrigin = t;
		arrowTarget = section.planetChick.WhereYouAt();
		if(!arrowUpdate) {
		Vector3 arrowStart = arrowT.position;
		arrowStart.x = arrowOrigin.position.x;
		arrowStart.y = arrowOrigin.position.y;
		arrowT.position = arrowStart;
		}
		
		if(Mathf.Abs(arrowOrigin.position.x - arrowTarget.x) > 1.2f)
			arrowUpdate = true;
	}
	
	/// <summary>
	/// Hides the arrow by moving it 100 units up instead of disabling it; ArrowUpdate hides it the
	/// same way.
	/// </summary>
	public virtual void DeactivateArrow(){
		if(menuVersion)
			return;
		
		arrowUpdate = false;
		arrowT.position = arrowT.position + new Vector3(0,100,0);
	}
	
	/// <summary>
	/// Runs after all Update calls, so the camera follows positions already moved this frame. Input
	/// goes to the menus or the UI manager first. The camera rule is then chosen in this order:
	/// kill camera, either hoops mode, spaceship mode, single player, two players. After that the
	/// background is scrolled from the camera's x.
	/// </summary>
	public virtual void LateUpdate() {
		if(menusActive)
		 	menuGod.MenuControl();
		else
			uiManager.listen();
		 
		if(arrowUpdate)
			ArrowUpdate();
		
		Vector3 camPos;
		Vector2 offset;
		
		if(!killCam) {
			if(shootHoops) {
			}
			else if(shootHoops2) {
				// Tracks whichever player is farther from the ball in x and moves the camera
				// halfway between that player and the ball.
				if(Mathf.Abs(player1.myTransform.position.x - ball.position.x) > Mathf.Abs(player2.myTransform.position.x - ball.position.x))
					hoopsCameraVector = player1.myTransform.position;
				else
					hoopsCameraVector = player2.myTransform.position;
				thisFloat = ball.position.x - hoopsCameraVector.x;
				camPos = theCamera.position;
				camPos.x = Mathf.SmoothDamp(theCamera.position.x, hoopsCameraVector.x + thisFloat*0.5f, ref thisVelocity, 1);
				theCamera.position = camPos;
			}
			else if(spaceshipMode) {
				// In spaceship mode the view eases to 0.2 wider than cameraZoom, and the camera
				// sits 1.5 units right of player1.
				cameraOptions.orthographicSize = Mathf.Lerp(cameraOptions.orthographicSize,cameraZoom+0.2f, 1 * Time.deltaTime);
				camPos = theCamera.position;
				camPos.x = Mathf.SmoothDamp(theCamera.position.x,player1.myTransform.position.x+1.5f, ref thisVelocity, 0.3f);
				theCamera.position = camPos;
			}
			else if(!multiCam) { 		
				if(targetCutscene)
					TargetCamWork();
				
				else if(player1.touchingPlanet) {
						// Switching camera rule zeroes both SmoothDamp velocities, so momentum
						// from the previous rule does not carry over.
						if(cameraState != 1) {
							cameraState = 1;
							otherVelocity=0;
							thisVelocity=0;
							cameraStable=false;
						}
						// The view grows so the player's height stays in sight. The target size is
						// the larger of |y| + 0.3 and cameraZoom, approached at 30% of the gap per
						// second.
						cameraOptions.orthographicSize = SNFloatLerp(cameraOptions.orthographicSize,Mathf.Max(Mathf.Abs(player1.myTransform.position.y) + 0.3f,cameraZoom), 0.3f * Time.deltaTime);
					// Until the camera first comes within 0.5 of its lead point it catches up with
					// a 1 second smooth time; after that it follows more loosely with a 2 second
					// smooth time.
					if(cameraStable) {
						camPos = theCamera.position;
						camPos.x = Mathf.SmoothDamp(theCamera.position.x, player1.myTransform.position.x + directionGoing, ref thisVelocity, 2);
						theCamera.position = camPos;
					}
					else {
						camPos = theCamera.position;
						camPos.x = Mathf.SmoothDamp(theCamera.position.x, player1.myTransform.position.x + directionGoing, ref thisVelocity, 1);
						theCamera.position = camPos;
						if(MathAbs(theCamera.position.x - (player1.myTransform.position.x + directionGoing)) < 0.5f)
							cameraStable=true;
					}
				}
				else {
					// In the air the camera leads 0.7 units in the direction of horizontal
					// velocity, and the size follows the same height rule through SmoothDamp.
					thisFloat = player1.myRigidbody.velocity.x;
					if(thisFloat >= 0){
						if(cameraState != 2) {
							cameraState = 2;
							
							otherVelocity=0;
							thisVelocity=0;
								
						}
						
						camPos = theCamera.position;
						camPos.x = Mathf.SmoothDamp(theCamera.position.x, player1.myTransform.position.x + 0.7f, ref thisVelocity, 1);
						theCamera.position = camPos;
					}
					else {
						if(cameraState != 3) {
							cameraState = 3;
							otherVelocity=0;
							thisVelocity=0;
							
						}
						camPos = theCamera.position;
						camPos.x = Mathf.SmoothDamp(theCamera.position.x, player1.myTransform.position.x - 0.7f, ref thisVelocity, 1);
						theCamera.position = camPos;
					}
					cameraOptions.orthographicSize = Mathf.SmoothDamp(cameraOptions.orthographicSize, Mathf.Max(Mathf.Abs(player1.myTransform.position.y) + 0.3f,cameraZoom), ref otherVelocity, 0.35f);
				}
			} 
			else {
			
				// Two-player framing takes the larger of two sizes. One is the vertical gap ×
				// cameraDif, at least 1.5. The other is half the horizontal gap plus 0.3, at least
				// cameraZoom, times cameraDif. Each moves from the current size by deltaTime of
				// the gap.
				thisFloat = player1.myTransform.position.y - player2.myTransform.position.y;
				
				cameraSize = SNFloatLerp(cameraOptions.orthographicSize, Mathf.Max(Mathf.Abs(thisFloat) * cameraDif,1.5f), 1 * Time.deltaTime);
					
				thisFloat = player1.myTransform.position.x - player2.myTransform.position.x;
				
				cameraSize = Mathf.Max(cameraSize, SNFloatLerp(cameraOptions.orthographicSize, Mathf.Max(Mathf.Abs(thisFloat*0.5f)+0.3f,cameraZoom)*cameraDif, 1 * Time.deltaTime));
				
				
				
				cameraOptions.orthographicSize = cameraSize;
				
				// Beyond 2.56 × cameraDif, SinglePlayerCam clears multiCam before its first yield,
				// so from the next frame the camera follows player1 alone and the coroutine is not
				// started again. Otherwise the size is capped at 2.5 × cameraDif and the camera
				// heads for the players' midpoint plus 0.5 in x.
				if(Mathf.Abs(cameraOptions.orthographicSize) > 2.56f*cameraDif)
					StartCoroutine(SinglePlayerCam());
				else {
					cameraOptions.orthographicSize = Mathf.Min(Mathf.Abs(cameraOptions.orthographicSize), 2.5f*cameraDif);
					
					thisFloat*=0.5f;
					multiMidPoint = player2.myTransform.position + new Vector3(thisFloat+0.5f,0,0);
					
					camPos = theCamera.position;
					camPos.x = Mathf.SmoothDamp(theCamera.position.x, multiMidPoint.x, ref thisVelocity, 1);
					theCamera.position = camPos;
					
					
				}	
					
					
			}
			
			// Background scrolling is driven by camera x. The planet materials use 0.14 of it and
			// the asteroid layer -0.09, each cut to its fractional part by OffsetControl; the star
			// field velocity follows the asteroid offset.
			otherFloat = theCamera.position.x;
			
			thisInt = 0;
			
			thisFloat = OffsetControl(otherFloat*0.14f);
				for(thisInt=0; thisInt<rotationMaterials.Length; thisInt++)
					if(rotationMaterialIDs[thisInt] > 0)
					{
						offset = rotationMaterials[thisInt].mainTextureOffset;
						offset.x = thisFloat;
						rotationMaterials[thisInt].mainTextureOffset = offset;
						if(rotationMaterialN[thisInt]==2)
							rotationMaterials[thisInt].SetTextureOffset("_Texture3",new Vector2(thisFloat,rotationMaterials[thisInt].mainTextureOffset.y));
					}
			
			thisFloat = OffsetControl(-otherFloat*0.09f);
			offset = asteroidrotation.mainTextureOffset;
			offset.x = thisFloat;
			asteroidrotation.mainTextureOffset = offset;
			Vector3 starVelocity = starField.worldVelocity;
			starVelocity.x = -thisFloat*0.5f;
			starField.worldVelocity = starVelocity;
			
			
			// The nebula drifts left on its own at 0.05 per second and the atmosphere drifts
			// diagonally, independent of the camera.
			thisFloat = OffsetControl(nebulaParallax.mainTextureOffset.x - 0.05f * Time.deltaTime);
			
			thisVector2 = atmosphere.mainTextureOffset;
			thisVector2.x = (thisVector2.x + 0.04f * Time.deltaTime);
			
			
			thisVector2.y = (thisVector2.y + 0.08f*Time.deltaTime);
			
			// Eases the tint 0.6% of the way per frame toward the chosen space colour; the sum
			// with sunColor is written to the sun material every frame.
			if(lastColor!=spaceColors[currentSpaceColor])
				lastColor=Color.Lerp(lastColor, spaceColors[currentSpaceColor], 0.006f);
			
			nebulaParallaxSun.color = sunColor + lastColor;
			
			thisFloat = OffsetControl(thisFloat);
			thisVector2.x = OffsetControl(thisVector2.x);
			thisVector2.y = OffsetControl(thisVector2.y);
			
			atmosphere.mainTextureOffset = thisVector2;
			
			
			
			thisColor = nebulaParallaxSun.color;
			// Work alternates between frames. One frame moves parallaxLayer and copies colour and
			// offset to the nebula and trail materials. The next moves parallaxLayer2, brightens
			// both parallax materials (red × 1.65, green and blue × 1.5) and scrolls the sun
			// nebula.
			if(frameCounter >= 1) {
				MoveParallax(spaceshipMode,2);
				frameCounter=0;
				nebulaParallax.color = thisColor;
				trail.color = thisColor;
				offset = nebulaParallax.mainTextureOffset;
				offset.x = thisFloat;
				nebulaParallax.mainTextureOffset = offset;
			}
			else {
				MoveParallax(spaceshipMode,1);
				frameCounter++;
				
				thisColor = new Color(thisColor.r*1.65f, thisColor.g*1.5f, thisColor.b*1.5f);
				parallax1mat.color = thisColor;
				parallax2mat.color = thisColor;
				
				
				offset = nebulaParallaxSun.mainTextureOffset;
				offset.x = thisFloat;
				nebulaParallaxSun.mainTextureOffset = offset;
				
			}
			
			// Stored last, so the next frame's parallax sees only that frame's camera movement.
			lastCamPos = theCamera.position;
			
			// Starting from 0, the counter reaches 150 after 150 frames and reports on the next
			// one, so coins are reported every 151 frames.
			if(frameCounter2 == 150) {
				ReportCoins();
				frameCounter2=0;
			}
			else
				frameCounter2++;
	
		}
		else if(killCam && player1.myTransform.position.y >= -6) {
			// Restarted by name each frame while the kill camera is on and player1 is at y ≥ -6,
			// so only one copy runs at a time.
			StopCoroutine("CameraFlyAway");
			StartCoroutine("CameraFlyAway");	
		}
	}

	/// <summary>
	/// Cutscene camera: it follows the fixed vector or the target's live position with a 0.5 s
	/// smooth time. With d = player1 x − target x, the cutscene ends for 0 ≤ d ≤ 2.3 or −1.6 ≤ d
	/// &lt; 0. The size aims at the larger of the current size and 0.8·d + 0.2, capped at 2.5; for
	/// example, d = 3 gives 2.6, which is capped to 2.5.
	/// </summary>
	public virtual void TargetCamWork(){
		if(cameraState != 72) {
			cameraState = 72;
			otherVelocity=0;
			thisVelocity=0;
		}
		if(!vectorFocus)
			myTargetVector = myTarget.position;
		
		Vector3 camPos = theCamera.position;
		camPos.x = Mathf.SmoothDamp(theCamera.position.x, myTargetVector.x, ref thisVelocity, 0.5f);
		theCamera.position = camPos;

		thisFloat = player1.myTransform.position.x - myTargetVector.x;
		
		if(thisFloat >= 0 && MathAbs(thisFloat) - 0.5f <= 1.8f)
			targetCutscene=false;
		else if(thisFloat < 0 && MathAbs(thisFloat) - 0.5f <= 1.1f)
			targetCutscene=false;
			
			
		cameraSize = cameraOptions.orthographicSize;
		cameraSize = Mathf.Max(cameraSize, (thisFloat)*0.8f+0.2f);
		
		cameraOptions.orthographicSize = Mathf.SmoothDamp(cameraOptions.orthographicSize, Mathf.Min(Mathf.Abs(cameraSize),2.5f), ref otherVelocity, 0.5f);
	}
	
	/// <summary>
	/// Leaves the two-player camera for 4 seconds of scaled time. After that, once per second it
	/// pulls player2 toward player1 until they are less than 1 unit apart in x, then restores
	/// multiCam.
	/// </summary>
	public virtual IEnumerator SinglePlayerCam(){
		float tempFloat = 4f;
		multiCam = false;
		while(!multiCam) {
			while(tempFloat > 0) {
				tempFloat -= Time.deltaTime;
				yield return null;
			}
		
			player2.CenterInCamera(player1.myTransform.position);
			if(Mathf.Abs(player2.myTransform.position.x - player1.myTransform.position.x) < 1)
				multiCam = true;
			else
				tempFloat = 1f;
		}
	}
	
	/// <summary>
	/// Makes every chick attracted to t and calls LoveIfVisible on each; ChickOffDehodorant clears
	/// the attraction.
	/// </summary>
	public virtual void ChickDehodorant(Transform t){
		for(int i=0; i<spaceChicks.Length; i++) {
			spaceChicks[i].attract=true;
			spaceChicks[i].p1=t;
			spaceChicks[i].LoveIfVisible();
		}
	}
	
	public virtual void ChickOffDehodorant(){
		for(int i=0; i<spaceChicks.Length; i++)
			spaceChicks[i].attract=false;
	}
	
	
	/// <summary>
	/// Keeps only the fractional part for texture offsets. The int cast truncates toward zero, so
	/// 3.7 gives about 0.7 and -1.3 gives about -0.3; negative inputs stay negative.
	/// </summary>
	public virtual float OffsetControl(float f){
		otherInt = (int)f;
		f-=otherInt;
		return f;
	}
	
	/// <summary>
	/// Starts the coin section once every player is in a ship: at once in single player, and in
	/// multiplayer only when both players have spaceshipMode set. It returns true if spaceship mode
	/// is on after the call and false while waiting for the second player. The legend shown depends
	/// on whether this is the first section and whether chicks remain.
	/// </summary>
	public virtual bool ActivateSpaceShipMode(){
		if(spaceshipMode)
			return true;
		
		if(multiplayer)
		{
			if(player1.spaceshipMode && player2.spaceshipMode)
			{
				StartCoroutine(CoinSectionStart());
				spaceshipMode=true;
				
				highSpeed.emit=true;
				
				if(numberOfSections==0)
					StartCoroutine(legend.ShowLegend("And so a new adventure begins..."));
				else if(chicksToSave==0)
					StartCoroutine(legend.ShowLegend(3));
				else
					StartCoroutine(legend.ShowLegend(4));
				System.GC.Collect();
				return true;
			}
		}
		else
		{
			StartCoroutine(CoinSectionStart());
			spaceshipMode=true;
			
			highSpeed.emit=true;
			
			if(numberOfSections==0)
					StartCoroutine(legend.ShowLegend("And so a new adventure begins..."));
				else if(chicksToSave==0)
					StartCoroutine(legend.ShowLegend(3));
				else
					StartCoroutine(legend.ShowLegend(4));
			System.GC.Collect();
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Runs once per death; further calls return while killCam is set. It freezes the players,
	/// swaps the music for the stop clip, and outside spaceship mode offers a continue after 1.5
	/// seconds, waiting while waitForContinue stays true. If saveMe was set in the meantime, dead
	/// players return at their death position and velocity with 3 hearts and the old track resumes.
	/// Otherwise progress is cleared and the LevelClear scene is loaded on top.
	/// </summary>
	public virtual IEnumerator KillCam(){
		if(killCam)
			yield break;
		
		DeactiveThem();
		killCam=true;
		
		if(multiplayer)
		{
			pause2.active=false;
			player2.lookForControls=false;
		}
		else
			pause1.active=false;
		// Clears a pause that was in effect at death, restoring its time scale; when not paused it
		// only logs.
		UnpauseGame();
		missions.ClosePopup();
		
		StartCoroutine(legend.ShowLegend("That's an abrupt turn of events."));
		
		AudioClip thatClip=null;
		float thatTime;
		
		
		// The interrupted track and its play position are kept so a continue can resume it.
		thatClip = audioSource.clip;
		thatTime = audioSource.time;
		audioSource.Stop();
		
		audioSource.clip=stopMusic;
		audioSource.volume=0.4f;
		audioSource.pitch=0.85f;
		audioSource.loop=false;
		audioSource.Play();
		// Cleared before the offer, so only a choice made during this death counts.
		saveMe=false;
		
		if(!spaceshipMode)
		{
			float theTime = Time.time;
			while(Time.time - theTime < 1.5f)
				yield return null;
			
			Continue();
			waitForContinue=true;
			while(waitForContinue)
				yield return null;
		}
		ActiveThem();
		if(saveMe)
		{
			continueGO.SetActiveRecursively(false);
			
			
			if(multiplayer)
			{
				pause2.active=true;
				player2.lookForControls=true;
			}
			else
				pause1.active=true;
				
			
			EventsManager.LogEvent("UsedContinue");
			
			if(player1.dead)
			{
				player1.heartsN=3;
				player1.UpdateHeartsGUI();
				player1.myTransform.position = player1.deathPos;
				player1.myRigidbody.velocity = player1.deathVel;
				player1.myCollider.enabled=true;
				player1.dead=false;
				StartCoroutine(player1.Blink());
			}
				
			if(player2.dead)
			{
				player2.heartsN=3;
				player2.UpdateHeartsGUI();
				player2.myTransform.position = player2.deathPos;
				player2.myRigidbody.velocity = player2.deathVel;
				player2.myCollider.enabled=true;
				player2.dead=false;
				StartCoroutine(player2.Blink());
			}
					
			killCam=false;
			
			audioSource.clip=thatClip;
			audioSource.volume=defaultVolume;
			audioSource.pitch=1;
			audioSource.loop=true;
			audioSource.time=thatTime;
			audioSource.Play();
			
			
			
			menuCamera.cullingMask=(1 << 28);
		}
		else
		{
			
			// Clears hasSave so a later start does not restore this finished run.
			ClearProgress();
			
			float killTime = Time.time;
			
			player1GUI.gameObject.SetActiveRecursively(false);
			player2GUI.gameObject.SetActiveRecursively(false);
			rentCarBtn.gameObject.SetActiveRecursively(false);
			player1.lookForControls=false;
			
			sSlot.gameObject.SetActiveRecursively(false);
			newBTPS.gameObject.SetActiveRecursively(false);
			rcBtn.hide();
			
			isShowLevelClear = true;
			// An additive load keeps this scene alive under the LevelClear screen.
			AsyncOperation async = Application.LoadLevelAdditiveAsync("LevelClear");
			yield return async;
			
			
			if(soundOff)
				ShutUp();
			
			legend.TurnOff();
			
			resetSavedChicks();
			
			needTutorialSkill=false;
			tutorialBloodMoney=false;
		}
	}
		
	/// <summary>
	/// Moves the camera 1% of the remaining distance toward player1 each frame, keeping its z, for
	/// as long as killCam is set and gameover is not.
	/// </summary>
	public virtual IEnumerator CameraFlyAway(){
		
		float flyDistance = 0.01f;
		while(!gameover && killCam) {
		theCamera.position = SNVector3Lerp(theCamera.position, player1.myTransform.position, flyDistance);
		yield return null;
		}
	}
	
	/// <summary>
	/// Switches LateUpdate's input handling to menuGod; DeactivateMenu hands it back to uiManager.
	/// </summary>
	public virtual void ActivateMenu(int i){
		menuGod.Unblock(i);
		menusActive=true;
	}
	
	public virtual void DeactivateMenu(){
		menusActive=false;
	}
	
	/// <summary>
	/// Returns to section play. It restores time scale 2 (in multiplayer only once both players
	/// have left their ships), clears NoSpaceWar, hides the red alert, saves progress and reports
	/// the coins earned in the coin section. Clearing changedSection lets the next ResetSection
	/// run.
	/// </summary>
	public virtual void DeactivateSpaceShipMode(){
		if(multiplayer)
		{
			if(!player1.spaceshipMode && !player2.spaceshipMode)
			{
				spaceshipMode=false;
				highSpeed.emit=false;
				Time.timeScale = 2;
			}
		}
		else
		{
			spaceshipMode=false;
			highSpeed.emit=false;
		
			Time.timeScale = 2;
		}
		
		EncryptedPlayerPrefs.SetInt("NoSpaceWar",0);
		if(redAlert.active) {
			redAlert.animation.Stop();
			redAlertRenderer.enabled = false;
			redAlert.SetActiveRecursively(false);
		}
		
		SaveProgress();
		
		if(debugMode)
			StartCoroutine(legend.ShowLegend("Section "+sectionNumber+" - Dif "+numberOfSections));
		else
			StartCoroutine(legend.ShowLegend(2));
		
		// missionFloat held coinsN from CoinSectionStart, so the difference is the coins gained;
		// for example, 120 then 185 reports 65 as event 6.
		missionFloat = player1.coinsN - missionFloat;
		ReportEvent(6,(int)missionFloat,0);
		
		changedSection=false;
	}
	
	/// <summary>
	/// Performs the same mode switch without saving, the legend or the coin report.
	/// </summary>
	public virtual void ForceDeactivateSpaceShipMode(){
		if(multiplayer)
		{
			if(!player1.spaceshipMode && !player2.spaceshipMode)
			{
				spaceshipMode=false;
				highSpeed.emit=false;
				Time.timeScale = 2;
			}
		}
		else
		{
			spaceshipMode=false;
			highSpeed.emit=false;
			Time.timeScale = 2;
		}
		
		changedSection=false;
	}
	
	/// <summary>
	/// Moves one layer opposite to the camera's movement since lastCamPos: parallaxLayer at 6% and
	/// parallaxLayer2 at 2%, halved in spaceship mode. i = 2 picks parallaxLayer; any other value
	/// picks parallaxLayer2.
	/// </summary>
	public virtual void MoveParallax(bool spaceship, int i){
		
		if(!spaceship)
		{
			if(i==2)
				parallaxLayer.position = parallaxLayer.position - ((theCamera.position - lastCamPos) * 0.06f);
			else
				parallaxLayer2.position = parallaxLayer2.position - ((theCamera.position - lastCamPos) * 0.02f);
		
			starsOffset = OffsetControl(starsOffset - (theCamera.position.x - lastCamPos.x) * 0.01f);
		}
		else
		{
			if(i==2)
				parallaxLayer.position = parallaxLayer.position - ((theCamera.position - lastCamPos) * 0.03f);
			else
				parallaxLayer2.position = parallaxLayer2.position - ((theCamera.position - lastCamPos) * 0.01f);
			
			starsOffset = OffsetControl(starsOffset - (theCamera.position.x - lastCamPos.x) * 0.005f);
		}
		
	}
	
	/// <summary>
	/// Moves both layers at once with the same factors as the two-argument version.
	/// </summary>
	public virtual void MoveParallax(bool spaceship){
		if(!spaceship)
		{
			parallaxLayer.position = parallaxLayer.position - ((theCamera.position - lastCamPos) * 0.06f);
			parallaxLayer2.position = parallaxLayer2.position - ((theCamera.position - lastCamPos) * 0.02f);
		}
		else
		{
			parallaxLayer.position = parallaxLayer.position - ((theCamera.position - lastCamPos) * 0.03f);
			parallaxLayer2.position = parallaxLayer2.position - ((theCamera.position - lastCamPos) * 0.01f);
		}
	}
	
	/// <summary>
	/// Unclamped linear blend: howMuch 0 gives from, 1 gives to, and values outside 0 to 1
	/// overshoot. For example, from 2, to 4 and 0.25 give 2.5.
	/// </summary>
	public virtual float SNFloatLerp(float from, float to, float howMuch){
		return (to - from) * howMuch + from;
	}
	
	/// <summary>
	/// Blends x and y only; z always stays at from.z, so the camera and the arrow keep their depth.
	/// </summary>
	public virtual Vector3 SNVector3Lerp(Vector3 from, Vector3 to, float howMuch){
		return new Vector3((to.x - from.x) * howMuch + from.x, (to.y - from.y) * howMuch + from.y, from.z);
	}
	
	public virtual Vector3 Subtract2d(Vector3 v, Vector3 v2){
		return new Vector3(v.x-v2.x,v.y-v2.y,0);
	}
	
	public virtual float SqrMagnitude2d(Vector3 v){
		return (v.x*v.x)+(v.y*v.y);
	}
	
	/// <summary>
	/// Points the cutscene camera at t for f seconds of scaled time; TargetCamWork may end the
	/// cutscene sooner when player1 gets close.
	/// </summary>
	public virtual IEnumerator CameraFocus(Transform t, float f){

		myTarget=t;
		vectorFocus=false;
		targetCutscene=true;
		
		while(f>0)
		{
			f-=Time.deltaTime;
			yield return null;
		}
		targetCutscene=false;
	}
	
	/// <summary>
	/// Does the same with a fixed point instead of a transform.
	/// </summary>
	public virtual IEnumerator CameraFocus(Vector3 v, float f){
		myTargetVector=v;
		vectorFocus=true;
		targetCutscene=true;
		
		while(f>0)
		{
			f-=Time.deltaTime;
			yield return null;
		}
		targetCutscene=false;
	}
	
	/// <summary>
	/// Focuses on the point halfway between the camera and v, fixed at the moment of the call.
	/// </summary>
	public virtual IEnumerator CameraMidFocus(Vector3 v, float f){
		myTargetVector = theCamera.position + (v - theCamera.position)*0.5f;
		midPoint=true;
		vectorFocus=true;
		targetCutscene=true;
		
		while(f>0)
		{
			f-=Time.deltaTime;
			yield return null;
		}
		targetCutscene=false;
	}
	
	/// <summary>
	/// Drops the time scale to 1 while the camera focuses on t. f counts scaled seconds, so at
	/// scale 1 this lasts f real seconds. It does not start while paused and always ends by setting
	/// the scale to 2.
	/// </summary>
	public virtual IEnumerator SlowMoCameraFocus(Transform t, float f){
		if(gamePaused) //can't be doing stuff on pause time.
			yield break;
		
		myTarget=t;
		targetCutscene=true;
		
		Time.timeScale = 1f;
	
		while(f>0)
		{
			f-=Time.deltaTime;
			yield return null;
		}
		
		Time.timeScale = 2f;
		
		targetCutscene=false;
	}
	
	public virtual void ShopHere(ShopCamera s){
		shop = s;
	}
	
	/// <summary>
	/// Receives a freshly loaded section. The players get its planetoids, x list and edges, and the
	/// chick tracker starts with chicksToSave; setting section also ends ResetSection's wait. With
	/// i = 2 after the first section, the shop is placed on the section's first planet.
	/// </summary>
	public virtual void NewSection(Section s, int i){
		section=s;
		
		player1.myPlanetoids = section.myPlanetoids;
		player1.myXs = section.myXs;
		player1.rightMost = section.rightMost;
		player1.leftMost = section.leftMost;
		if(i==2 && numberOfSections > 0)
			theShop.SetPlanet(s.firstPlanet);
		
		if(multiplayer)
		{
			player2.myPlanetoids = section.myPlanetoids;
			player2.myXs = section.myXs;
			player2.rightMost = section.rightMost;
			player2.leftMost = section.leftMost;
		}
		
		if(!menuVersion)
			section.planetChick.Initiate(chicksToSave);
		
		if(isBeginPlaying && newBTPS!=null)
			newBTPS.showNewBuyTips(0);
			
	}
	
	public virtual void ShowNewBTPS() {
		if(isBeginPlaying && newBTPS!=null)
			newBTPS.showNewBuyTips(0);
	}
	
	/// <summary>
	/// i = 1 credits player1 and any other value credits player2; the arrow is hidden.
	/// </summary>
	public virtual void ChickSavedBy(int i){
		if(i==1)
			player1.OneMoreChick();
		else
			player2.OneMoreChick();
		
		DeactivateArrow();
		
		chicksToSave-=1;
			
			// The countdown legend is skipped while numberOfSections is 0.
			if(numberOfSections!=0)
			{
				if(chicksToSave == 0)
					StartCoroutine(legend.ShowLegend("all chicks saved! time to fly..."));
				else if(chicksToSave == 1)
					StartCoroutine(legend.ShowLegend("Chick saved! 1 chick left..."));
				else
					StartCoroutine(legend.ShowLegend("Chick saved! "+chicksToSave+" chicks left..."));
			}

	}
	
	public virtual void OpenParachute(){
		if(player1.currentPower == 0 && player2.currentPower == 0) {
		}

	}
	
	/// <summary>
	/// Switches from a section to a coin section. gameover is set first so physics queries return
	/// zero during the 2-second wait and the teardown, and it is cleared before the load. The old
	/// section, chicks, shadows and shop planet are removed, time slows to 0.1 during the additive
	/// load of "CoinSection N", and enemy UFOs may be spawned meanwhile.
	/// </summary>
	public virtual IEnumerator CoinSectionStart(){
		gameover = true;
		missionFloat = player1.coinsN;
		bazookaShip = false;
		float theTime = Time.time;
		while(Time.time - theTime < 2)
			yield return null;
		parachute.myGameObject.SetActiveRecursively(false);
		
		
		section.planetChick.Implode();
		chicksInGame = 0;
		
		
		bool p1Stealth=false;
		bool p2Stealth=false;
		
		player1.RemovePartsBeforeDestroy();
		if(multiplayer)
			player2.RemovePartsBeforeDestroy();
		TurnOffChicks();
		theShop.OffPlanet();
		
		shadowGod.Nuke();
		
		section.Die();
		section=null;
		Time.timeScale = 0.1f;
		blackLayer.active=true;
		loadingText.active=true;
		
		gameover=false;
		
		AsyncOperation async = Application.LoadLevelAdditiveAsync("CoinSection " + coinSectionRandomizer.Randomize());
		
		// When NoSpaceWar is not 1 and more than 3 sections are done, each UFO spawns
		// independently. Range(0,31) > 10 holds for 20 of 31 values (about 65%), and Range(0,21) >
		// 10 for 10 of 21 (about 48%). After exactly 2 sections only the first UFO appears, every
		// time. bazookaShip records whether the bazooka UFO came, for ResetSection.
		if(EncryptedPlayerPrefs.GetInt("NoSpaceWar") != 1)
			if(numberOfSections > 3){
				if(UnityEngine.Random.Range(0,31) > 10) {
					enemyUFOsGO[0].SetActiveRecursively(true);
					StartCoroutine(enemyUFOs[0].Activate(theCamera.position - new Vector3(8,1,0)));
					enemyUFOsB[0] = true;
				}
				if(UnityEngine.Random.Range(0,21) > 10) {
					enemyUFOsGO[1].SetActiveRecursively(true);
					StartCoroutine(enemyUFOs[1].Activate(theCamera.position - new Vector3(6,0,0)));
					enemyUFOsB[1] = true;
				}
				if(UnityEngine.Random.Range(0,21) > 10) {
					enemyUFOsGO[2].SetActiveRecursively(true);
					StartCoroutine(enemyUFOs[2].Activate(theCamera.position - new Vector3(10,-1,0)));
					enemyUFOsB[2] = true;
				}
				
				if(UnityEngine.Random.Range(0,31) > 10) {
					enemyBazookaUFOGO.SetActiveRecursively(true);
					StartCoroutine(enemyBazookaUFO.Activate(theCamera.position + new Vector3(100,0,0)));
					
					bazookaShip = true;
				}
				
			}
			else if(numberOfSections == 2) {
				enemyUFOsGO[0].SetActiveRecursively(true);
				StartCoroutine(enemyUFOs[0].Activate(theCamera.position - new Vector3(8,0,0)));
				enemyUFOsB[0] = true;
			}
		
		yield return async;
		
		// In coin sections where UFOs may appear, up to five active objects named Heart are turned
		// off and renamed, so each Find returns a different one.
		if(numberOfSections == 2 || numberOfSections > 3) {
			yield return null;
			GameObject heart= null;
			int heartCounter=0;
			while(heartCounter < 5) {
				heart = GameObject.Find("Heart");
				if(heart!=null) {
					heart.active = false;
					heart.name = "Ayo";
				}
				heartCounter++;
			}
			heart = null;
		}
		
		// One more frame passes before the black layer lifts, and play resumes at 1.8.
		yield return null;
			Time.timeScale=1.8f;
		blackLayer.active=false;
		loadingText.active=false;
		
		if(soundOff)
			ShutUp();
		
		if(newBTPS!=null)
			newBTPS.showNewBuyTips(1);
	}
	
	public virtual void BloodMoney(){
		player1.BloodMoney();
	}
	
	/// <summary>
	/// Clamps numberOfSections to 0 to 8 as an index into difScale and difColors, which need nine
	/// entries; for example, 12 shows entry 8 and -1 shows entry 0.
	/// </summary>
	public virtual void SetDifficulty(){
		int difNum = Mathf.Min(Mathf.Max(numberOfSections,0),8);
		difText.text = difScale[difNum];
		difMat.material.color = difColors[difNum];
	}
	
	/// <summary>
	/// Moves from a coin section to the next numbered section, once per coin section because
	/// changedSection stays set until spaceship mode ends. It counts the section and updates
	/// difficulty, tutorial state and chicksToSave. Then it lets a bazooka UFO act for 25 seconds,
	/// sends UFOs away, shows a 5-second red alert, warns of low fuel and waits 2 seconds before
	/// freezing time and loading. If a player runs out of hearts during the alert or the wait, it
	/// stops without loading.
	/// </summary>
	public virtual IEnumerator ResetSection() {
		isShowBloodMoneyed = false;
		if(!changedSection)
		{
			Destroy(myCoinSection);
			myCoinSection=null;
			
			changedSection=true;
			
			ClearRotationMaterials();
			
			numberOfSections++;
			
			SetDifficulty();
			
			// Finishing the first section marks the tutorial done and removes the tutorial arrow.
			if(numberOfSections == 1) {
				ReportEvent(11,0,0);
				EncryptedPlayerPrefs.SetInt("tutorial",1);
				
				player1.NoTutArrow();
				
			}
			// After the second section, the tutorial skill trigger fires once and
			// needTutorialSkill is cleared, which lets the saveChick flags below turn on.
			if(numberOfSections==2 && needTutorialSkill) {
				XszyTrigger(2);
				needTutorialSkill = false;
				
				ReportCoins();
				
			}
			
			if(!needTutorialSkill)
			{
				saveChick3=true;
				saveChick2=true;
				saveChick1=true;
			}
				
			if(numberOfSections > 5)
				chicksToSave = 3;
			else if(numberOfSections > 2)
				chicksToSave = 2;
			else
				chicksToSave = 1;
			
			// The new section's spawn reports fill chickPositions from slot 0 again.
			chicksCounter=0;
			
			float theTime= 0;
			
			shadowGod.Nuke();
			
			// The bazooka UFO is brought 6 units right of the camera and given 25 seconds of
			// scaled time before everything is sent away.
			if(bazookaShip) {
				StartCoroutine(enemyBazookaUFO.Activate(theCamera.position + new Vector3(6,0,0)));
				
				while(theTime < 25){
					theTime+=Time.deltaTime;
					yield return null;
				}
			}
			
			if(bazookaShip)
				enemyBazookaUFO.MoveAway();
			if(enemyUFOsB[0])
				enemyUFOs[0].MoveAway();
			if(enemyUFOsB[1])
				enemyUFOs[1].MoveAway();
			if(enemyUFOsB[2])
				enemyUFOs[2].MoveAway();
			redAlert.active = true ;
			redAlertRenderer.enabled = true;
			
			redAlert.animation.Play();
			theTime = 0;
			while(theTime < 5){
				if(player1.heartsN <= 0 || (multiplayer && player2.heartsN <= 0)) {
					
					redAlert.animation.Stop();
					redAlertRenderer.enabled = false;
					redAlert.active = false;
					yield break;
				}
				theTime+= Time.deltaTime;
				yield return null;
			}
			redAlert.animation.Stop();
			redAlertRenderer.enabled = false;
			redAlert.active = false;
			player1.LowFuel();
			if(multiplayer)
				player2.LowFuel();
			theTime = 0;
			while(theTime < 2){
				theTime+= Time.deltaTime;
				yield return null;
			}
			if(player1.heartsN <= 0 || (multiplayer && player2.heartsN <= 0))
				yield break;
			
			// Time is frozen during the load. The steps after it wait by frames rather than by
			// time, so they still advance.
			Time.timeScale = 0f;
			blackLayer.active=true;
			loadingText.active=true;
			sectionNumber = sectionRandomizer.Randomize();
			AsyncOperation async;
			async = Application.LoadLevelAdditiveAsync("Section "+sectionNumber);
			
			if(bazookaShip) {
				enemyBazookaUFOGO.SetActiveRecursively(false);
			}
			
			if(enemyUFOsB[0]) {
				enemyUFOsGO[0].SetActiveRecursively(false);
				enemyUFOsB[0] = false;
			}
						
			
			if(enemyUFOsB[1]) {
				enemyUFOsGO[1].SetActiveRecursively(false);
				enemyUFOsB[1] = false;
			}
			if(enemyUFOsB[2]) {
				enemyUFOsGO[2].SetActiveRecursively(false);
				enemyUFOsB[2] = false;
			}
			
			SavegameUtil.Save();//保存生命数和金币数
			
			yield return async;
			// After the load, unused assets from the coin section are released.
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
			theTime = 0;

			//time to randomize the color
				RandomColor();
			
			// The red alert is hidden in case it is still showing. The wait that follows lasts
			// until the loaded section calls NewSection, because CoinSectionStart left section
			// null.
			if(redAlert.active) {
				redAlert.animation.Stop();
				redAlertRenderer.enabled = false;
				redAlert.active = false;
			}
		
		//timing with section's load
		while(section == null)
			yield return null;
		
			// Parachutes run in cycles of four sections. The first appears when toParachute
			// reaches 0, the second after a new delay of Range(1, 4 − last), and index 3 stops
			// further drops until the cycle resets. Example: starting at 2, section 1 leaves 1;
			// section 2 drops one and picks Range(1,2) = 1; section 3 drops the second; at the
			// fourth counted section the cycle restarts with a fresh 1 to 3 delay.
			if(numberOfSections > 0) {
				toParachute--;
				if(toParachute <= 0)
					if(_ToParachuteIndex == 1 ) {
						parachute.myGameObject.SetActiveRecursively(true);
						parachute.ParachuteRestart();
						_ToParachuteIndex = 2;
						toParachute = UnityEngine.Random.Range(1,SECTION_ROUND - _LastToParachute);
						_LastToParachute = toParachute;
					}
					else if(_ToParachuteIndex == 2)
					 {
						parachute.myGameObject.SetActiveRecursively(true);
						parachute.ParachuteRestart();
						_ToParachuteIndex = 3;
					}
					
				_FourSectionCount++;
				if(_FourSectionCount >= 4) {
					_FourSectionCount=0;
					_ToParachuteIndex=1;
					toParachute = UnityEngine.Random.Range(1,SECTION_ROUND);
					
				}
			}
			
			Debug.Log("In ResetSection: toParachute = "+toParachute+" -- index = "+_ToParachuteIndex+" --- last = " + _LastToParachute + " --- numberOfSections = " + numberOfSections + " --- _FourSectionCount = "+_FourSectionCount);
			
			helpKit.Restart();
			
			lastCamPos = theCamera.position;
			// The new section starts at sectionStart. The camera jumps there and both players
			// shift by the same thisDif, so their place on screen is unchanged, and lastCamPos
			// takes the new x so the parallax ignores the jump.
			float thisDif = sectionStart.position.x - theCamera.position.x;
			
			theCamera.position = SNVector3Lerp(theCamera.position,new Vector3(sectionStart.position.x, theCamera.position.y, theCamera.position.z), 1);
			
			lastCamPos.x = sectionStart.position.x;
			
			player1.myTransform.position = new Vector3(player1.myTransform.position.x + thisDif, player1.myTransform.position.y, player1.myTransform.position.z);
		
			
			if(multiplayer)
				player2.myTransform.position = new Vector3(player2.myTransform.position.x + thisDif, player2.myTransform.position.y, player2.myTransform.position.z);
			
			System.GC.Collect();
			
			// Four frames pass before the black layer lifts and play resumes at 1.8.
			yield return null;
			yield return null;
			yield return null;
			yield return null;
			
			
			Time.timeScale=1.8f;
			blackLayer.active=false;
			loadingText.active=false;
			ReportEvent(13,numberOfSections,0);
		}
		
		if(soundOff)
			ShutUp();
	}
	
	public virtual void RandomColor(){
		currentSpaceColor = colorRandomizer.Randomize();
	}
	
	/// <summary>
	/// Replaces the current section with numbered section sec. CheckForProgress and Start's
	/// testSection use it. It leaves numberOfSections, the difficulty label and the UFO state as
	/// they are, but clears changedSection and recomputes chicksToSave.
	/// </summary>
	public virtual IEnumerator ResetSection(int sec) {
		isShowBloodMoneyed = false;
		if(soundOff)
				ShutUp();
		
		changedSection=false;
		
		ClearRotationMaterials();
		
		if(numberOfSections > 5)
			chicksToSave = 3;
		else if(numberOfSections > 2)
			chicksToSave = 2;
		else
			chicksToSave = 1;
			
		
		player1.RemovePartsBeforeDestroy();
		if(multiplayer)
			player2.RemovePartsBeforeDestroy();
		
		float theTime=0;

		section.Die();
		blackLayer.active=true;
		loadingText.active=true;
		AsyncOperation async;
		async = Application.LoadLevelAdditiveAsync("Section "+sec);
		yield return async;
		theTime = 0;
		
		
		yield return null;
		
		if(soundOff)
			ShutUp();
			
		blackLayer.active=false;
		loadingText.active=false;
		
	}
	
	/// <summary>
	/// Works like the int overload but takes a full scene name, as Start does for the tutorial.
	/// </summary>
	public virtual IEnumerator ResetSection(string sec) {
		isShowBloodMoneyed = false;
		if(soundOff)
				ShutUp();
		
		changedSection=false;
		
		ClearRotationMaterials();
		
		if(numberOfSections > 5)
			chicksToSave = 3;
		else if(numberOfSections > 2)
			chicksToSave = 2;
		else
			chicksToSave = 1;
			
		
		player1.RemovePartsBeforeDestroy();
		if(multiplayer)
			player2.RemovePartsBeforeDestroy();
		
		float theTime=0;
		
		section.Die();
		blackLayer.active=true;
		loadingText.active=true;
		AsyncOperation async;
		async = Application.LoadLevelAdditiveAsync(sec);
		yield return async;
		theTime = 0;
		
		
		yield return null;
		
		if(soundOff)
				ShutUp();
			
		blackLayer.active=false;
		loadingText.active=false;
		
	}
	
	/// <summary>
	/// Each section reports candidate chick spots here, and the third report places the chicks; the
	/// no-argument ResetSection resets the counter, giving three slots per section.
	/// </summary>
	public virtual void RequireChick(Vector3 v){
		chickPositions[chicksCounter] = v;
		chicksCounter++;
		if(chicksCounter == 3){
			InsertChicks();
		}
	}
	
	/// <summary>
	/// Places chicks until chicksInGame reaches chicksToSave. Each time it takes the slot with the
	/// smallest x and marks it used with x = 5000, and a tie goes to the later slot. Example: x
	/// values 12, 4 and 9 with two chicks to save place chicks at 4 and then 9. The chick object is
	/// picked by chickRandomizer.
	/// </summary>
	public virtual void InsertChicks(){
		Vector3 bestV = new Vector3(0,0,0);
		
		while(chicksInGame < chicksToSave) {
			int tempNumber=0;
			
			if(chickPositions[0].x < chickPositions[1].x) {
				if(chickPositions[0].x < chickPositions[2].x) {
					bestV = chickPositions[0];
					chickPositions[0].x = 5000;
				}
				else {
					bestV = chickPositions[2];
					chickPositions[2].x = 5000;
				}
			}
			else {
				if(chickPositions[1].x < chickPositions[2].x) {
					bestV = chickPositions[1];
					chickPositions[1].x = 5000;
				}
				else {
					bestV = chickPositions[2];
					chickPositions[2].x = 5000;
				}
			}
			
			tempNumber = chickRandomizer.Randomize();
			
			spaceChicks[tempNumber].TurnOn(bestV);
			
			chicksInGame++;
			
			
		}
		
		
		if(chicksInGame >= 2){
			trigger("左拥右抱",3);
			maskTrigger(3);
		}
		
	}
	
	public virtual void TurnOffChicks(){
		for(int i=0; i < spaceChicks.Length; i++)
			spaceChicks[i].TurnOff();
	}
	
	/// <summary>
	/// Reparents a hair under hairHolder while keeping its local position (so its world position
	/// follows the new parent), and always returns null.
	/// </summary>
	public virtual Transform RetrieveHair(Transform hair){
		thisVector3 = hair.localPosition;
		hair.parent = hairHolder;
		hair.localPosition = thisVector3;
		return null;
	}
	
	/// <summary>
	/// Hands out a hair picked by hairRandomizer, which was built over the length of chickHairs.
	/// </summary>
	public virtual Transform AskHair(){
		return chickHairs[hairRandomizer.Randomize()];
	}
	
	/// <summary>
	/// Looks up m among rotationMaterials, records e as its mode and returns its index. It also
	/// returns 0 when m is not found or in the menu version, the same value as the first material's
	/// index.
	/// </summary>
	public virtual int IdentifyMaterial(Material m, int e){
		if(menuVersion)
			return 0;
		
		for(int i=0; i<rotationMaterials.Length; i++)
		{
			if(rotationMaterials[i]==m) {
				rotationMaterialN[i]=e;
				return i;
			}
		}	
		return 0;
	}
	
	/// <summary>
	/// Counts one user of material m in (true) or out (false); LateUpdate scrolls the material
	/// while the count is above 0.
	/// </summary>
	public virtual void ReportMaterial(int m, bool t){
		if(t)
			rotationMaterialIDs[m] = rotationMaterialIDs[m] + 1;
		else
			rotationMaterialIDs[m] = rotationMaterialIDs[m] - 1;
	}
	
	public virtual Transform Player1Transform(){
		return player1.myTransform;
	}
	public virtual Transform Player2Transform(){
		return player2.myTransform;
	}
	
	public virtual Vector3 Player1Position(){
		return player1.myTransform.position;
	}
	
	/// <summary>
	/// Sets the tint target to spaceColors[3]; the tint eases there over the following frames.
	/// </summary>
	public virtual void ChangePurple(){
		currentSpaceColor = 3;
	}
	
	public virtual Vector3 Player2Position(){
		return player2.myTransform.position;
	}
	
	/// <summary>
	/// Ends the run in demo form: low fuel, the player's DemoEnd coroutine, no speed streaks, the
	/// GUI animation and a return to the base tint.
	/// </summary>
	public virtual void DemoEnd(){
		player1.LowFuel();

		StartCoroutine(player1.DemoEnd());
		cameraStop=true;
		highSpeed.emit=false;
		
		player1GUI.animation.Play();
		
		currentSpaceColor = 0;
	}
	
	public virtual float MathAbs(float f){
		if(f<0)
			f*=-1;
		return f;
	}
	
	/// <summary>
	/// Sets the p1Stealth flag on every bazooka, pirate and bomb ship of the current section, so
	/// section must not be null; Stealthp2 does the same for p2Stealth.
	/// </summary>
	public virtual void Stealthp1(bool tr){
		int i=0;
		
		for(i=0; i < section.bazookas.Length; i++)
			section.bazookas[i].p1Stealth=tr;
		i=0;
		for(i=0; i < section.pirates.Length; i++)
			section.pirates[i].p1Stealth=tr;
		i=0;
		for(i=0; i < section.bombships.Length; i++)
			section.bombships[i].p1Stealth=tr;
	}
		
		
	public virtual void Stealthp2(bool tr){
		
		int i=0;
		
		for(i=0; i < section.bazookas.Length; i++)
			section.bazookas[i].p2Stealth=tr;
		i=0;
		for(i=0; i < section.pirates.Length; i++)
			section.pirates[i].p2Stealth=tr;
		i=0;
		for(i=0; i < section.bombships.Length; i++)
			section.bombships[i].p2Stealth=tr;
	}
	
	public virtual int ChicksSaved(){
		if(multiplayer)
			return player1.chicksN + player2.chicksN;
		else
			return player1.chicksN;
	}
	
	public virtual int CoinsPicked(){
		if(multiplayer)
			return player1.coinsN + player2.coinsN;
		else
			return player1.coinsN;
	}
	
	/// <summary>
	/// Skipped while the blood money tutorial runs and the bloodMoney preference is 0.
	/// </summary>
	public virtual void AdditionalKill(){   //Blood 额外金币
		if(tutorialBloodMoney && EncryptedPlayerPrefs.GetInt("bloodMoney") == 0) {
			return;
		}
		
		killCounter.OneMoreKill();
	}
	
	public virtual int BadGuysDead(){
		return killCounter.myKills;
	}
	
	public virtual IEnumerator SlowMotionMoment(){
		Debug.Log("========================== slowMotion");
		Debug.Log("TODO: 升级到4.6后，这个函数就不会恢复到正常速度。查看与3.5.6的协程工作方式的差异");

		yield break;
	}
	
	/// <summary>
	/// Shows the loading screen and sets gameover, which makes every physics query return zero.
	/// </summary>
	public virtual void ActivateLoading(){
		blackLayer.active = true;
		gameover=true;
		loadingText.active=true;
	}
	
	public virtual void SaveMissionsOnly(){
		missions.SaveAndClearMissionProgress();
	}
	
	public virtual void SaveProgress2(){
	}
	
	
	
	/// <summary>
	/// Writes the run to SP_ or MP_ keys with saveMode 1 or 2, then sets hasSave to 1 and stores
	/// the four mission counters. Nothing is written during the kill camera. CheckForProgress reads
	/// the same keys.
	/// </summary>
	public virtual void SaveProgress(){
		if(killCam) //Don't save progress after the player have been destroyed.
			return;
		
		missions.SaveAndClearMissionProgress();
		
		if(!multiplayer)
		{
			EncryptedPlayerPrefs.SetInt("SP_Section", numberOfSections);
			EncryptedPlayerPrefs.SetInt("SP_player1Hearts", player1.heartsN);
			EncryptedPlayerPrefs.SetInt("SP_player1Coins", player1.coinsN);
			EncryptedPlayerPrefs.SetInt("SP_player1Chick", player1.chicksN);
			EncryptedPlayerPrefs.SetInt("SP_numberOfKills", killCounter.myKills);
			EncryptedPlayerPrefs.SetInt("SP_specificSection", sectionNumber);
			EncryptedPlayerPrefs.SetInt("SP_worldColor", currentSpaceColor);
			EncryptedPlayerPrefs.SetInt("SP_letter", letter.howMany);
				EncryptedPlayerPrefs.SetInt("saveMode", 1);
		}
		else
		{
			EncryptedPlayerPrefs.SetInt("MP_Section", numberOfSections);
			EncryptedPlayerPrefs.SetInt("MP_player1Hearts", player1.heartsN);
			EncryptedPlayerPrefs.SetInt("MP_player1Coins", player1.coinsN);
			EncryptedPlayerPrefs.SetInt("MP_player1Chick", player1.chicksN);
			EncryptedPlayerPrefs.SetInt("MP_player2Hearts", player2.heartsN);
			EncryptedPlayerPrefs.SetInt("MP_player2Coins", player2.coinsN);
			EncryptedPlayerPrefs.SetInt("MP_player2Chick", player2.chicksN);
			EncryptedPlayerPrefs.SetInt("MP_numberOfKills", killCounter.myKills);
			EncryptedPlayerPrefs.SetInt("MP_specificSection", sectionNumber);
			EncryptedPlayerPrefs.SetInt("MP_worldColor", currentSpaceColor);
			EncryptedPlayerPrefs.SetInt("MP_letter", letter.howMany);
				EncryptedPlayerPrefs.SetInt("saveMode", 2);
		}
		
		EncryptedPlayerPrefs.SetInt("hasSave", 1);

		
		EncryptedPlayerPrefs.SetInt("missionProgress1", missions.numberOf[0]);
		EncryptedPlayerPrefs.SetInt("missionProgress2", missions.numberOf[1]);
		EncryptedPlayerPrefs.SetInt("missionProgress3", missions.numberOf[2]);
		EncryptedPlayerPrefs.SetInt("missionProgress4", missions.numberOf[3]);
		

	}
	
	/// <summary>
	/// Restores a saved run once: hasSave is cleared at the end, so the next start begins fresh
	/// unless SaveProgress runs again. The stored section number is reloaded through the int
	/// overload of ResetSection. With a saveMode other than 1 or 2, only the mission counters are
	/// restored, and they are also copied to initialNumberOf.
	/// </summary>
	public virtual void CheckForProgress(){
		if(EncryptedPlayerPrefs.GetInt("hasSave")==0)
			return;
		
		
		int thisInt = EncryptedPlayerPrefs.GetInt("saveMode");
		if(thisInt==1) {
			player1.heartsN = EncryptedPlayerPrefs.GetInt("SP_player1Hearts");
			player1.coinsN = EncryptedPlayerPrefs.GetInt("SP_player1Coins");
			player1.chicksN = EncryptedPlayerPrefs.GetInt("SP_player1Chick");
			killCounter.myKills = EncryptedPlayerPrefs.GetInt("SP_numberOfKills");
			numberOfSections = EncryptedPlayerPrefs.GetInt("SP_Section");
			StartCoroutine(ResetSection(EncryptedPlayerPrefs.GetInt("SP_specificSection")));
			if(!needTutorialSkill) {
				saveChick3=true;
				saveChick2=true;
				saveChick1=true;
			}
			sectionNumber = EncryptedPlayerPrefs.GetInt("SP_specificSection");
			player1.UpdateChicksGUI();
			player1.UpdateCoinsGUI();
			player1.UpdateHeartsGUI();
			currentSpaceColor = EncryptedPlayerPrefs.GetInt("SP_worldColor");
			letter.howMany = EncryptedPlayerPrefs.GetInt("SP_letter");
		}
		else if(thisInt==2) {
			player1.heartsN = EncryptedPlayerPrefs.GetInt("MP_player1Hearts");
			player1.coinsN = EncryptedPlayerPrefs.GetInt("MP_player1Coins");
			player1.chicksN = EncryptedPlayerPrefs.GetInt("MP_player1Chick");
			player2.heartsN = EncryptedPlayerPrefs.GetInt("MP_player2Hearts");
			player2.coinsN = EncryptedPlayerPrefs.GetInt("MP_player2Coins");
			player2.chicksN = EncryptedPlayerPrefs.GetInt("MP_player2Chick");
			killCounter.myKills = EncryptedPlayerPrefs.GetInt("MP_numberOfKills");
			numberOfSections = EncryptedPlayerPrefs.GetInt("MP_Section");
			StartCoroutine(ResetSection(EncryptedPlayerPrefs.GetInt("MP_specificSection")));
			if(!needTutorialSkill) {
				saveChick3=true;
				saveChick2=true;
				saveChick1=true;
			}
			sectionNumber = EncryptedPlayerPrefs.GetInt("MP_specificSection");
			player1.UpdateChicksGUI();
			player1.UpdateCoinsGUI();
			player1.UpdateHeartsGUI();
			player2.UpdateChicksGUI();
			player2.UpdateCoinsGUI();
			player2.UpdateHeartsGUI();
			currentSpaceColor = EncryptedPlayerPrefs.GetInt("MP_worldColor");
			letter.howMany = EncryptedPlayerPrefs.GetInt("MP_letter");
		}
		
		missions.numberOf[0] = EncryptedPlayerPrefs.GetInt("missionProgress1");
		missions.numberOf[1] = EncryptedPlayerPrefs.GetInt("missionProgress2");
		missions.numberOf[2] = EncryptedPlayerPrefs.GetInt("missionProgress3");
		missions.numberOf[3] = EncryptedPlayerPrefs.GetInt("missionProgress4");
		missions.initialNumberOf[0] = EncryptedPlayerPrefs.GetInt("missionProgress1");
		missions.initialNumberOf[1] = EncryptedPlayerPrefs.GetInt("missionProgress2");
		missions.initialNumberOf[2] = EncryptedPlayerPrefs.GetInt("missionProgress3");
		missions.initialNumberOf[3] = EncryptedPlayerPrefs.GetInt("missionProgress4");
		
		EncryptedPlayerPrefs.SetInt("hasSave",0);
	}
	
	/// <summary>
	/// Clears hasSave in both modes, so no saved run is restored on the next start.
	/// </summary>
	public virtual void ClearProgress(){
		if(!multiplayer)
			EncryptedPlayerPrefs.SetInt("hasSave",0);
		else
			EncryptedPlayerPrefs.SetInt("hasSave",0);
	}
	

	
	/// <summary>
	/// Forwards to missions with an explicit amount. Every ReportEvent overload does nothing in the
	/// menu version.
	/// </summary>
	public virtual void ReportEvent(int typeOf, int arg1, int arg2, int howMuch){
		if(menuVersion)
			return;
		
		missions.ReportEvent(typeOf,arg1,arg2,howMuch);
	}


	/// <summary>
	/// Type 4 also runs the tutorial kill logic in enemyDie and the bonus kill counter; the amount
	/// sent is 1.
	/// </summary>
	public virtual void ReportEvent(int typeOf, int arg1, int arg2){
		if(menuVersion)
			return;
		
		if(typeOf==4) {
			enemyDie();
			AdditionalKill();
		}
		
		missions.ReportEvent(typeOf,arg1,arg2,1);
	}
	
	/// <summary>
	/// Type 4 counts toward the bonus kill counter here but does not call enemyDie.
	/// </summary>
	public virtual void ReportEvent(int typeOf, int arg1){
		if(menuVersion)
			return;
		
		if(typeOf==4)
			AdditionalKill();
		
		missions.ReportEvent(typeOf,arg1,0,1);
	}
	
	
	public virtual void ReportEvent(int typeOf){
		if(menuVersion)
			return;
		
		missions.ReportEvent(typeOf,0,0,1);
	}
	
	/// <summary>
	/// Acts only when neither the spaceShip2 nor the spaceShip3 preference is set and _type is 1,
	/// in which case it passes 7 to xszy.
	/// </summary>
	public virtual void trigger(string name, int _type){
			if(EncryptedPlayerPrefs.GetInt("spaceShip2") == 0 && EncryptedPlayerPrefs.GetInt("spaceShip3") == 0) {
			if(_type == 1 && xszy != null)
				xszy.trigger(7);
		}
		
	}
	
	/// <summary>
	/// Like getTipName and getTipType below, it falls back to false, an empty string or 0 when
	/// buyTips is missing.
	/// </summary>
	public virtual bool isUsing(int i){
		if(buyTips != null)
			return buyTips.isUsing(i);
		return false;
	}
	
	public virtual void clearTrigger(int _type){
	}
	
	public virtual void maskTrigger(int _type){
	}
	
	public virtual string getTipName(int i){
		
		if(buyTips != null)
			return buyTips.getName(i);
		return string.Empty;
	}
	
	public virtual int getTipType(int i){
		return (buyTips == null) ? 0 : buyTips.getType(i);
	}
	
	
	/// <summary>
	/// The store helpers below work on the item last chosen with setThisShopItem and return false
	/// or do nothing when shop is null.
	/// </summary>
	public virtual void setThisShopItem(string _item) {
		if(shop != null)
			shop.theStore.setThisShopItem(_item);
	}
	
	public virtual bool isShopItemInAPP() {
		
		return shop != null && shop.theStore.isShopItemInAPP();
	}
	
	public virtual bool isShopItemCanBuy() {
		return shop != null && shop.theStore.isShopItemCanBuy();
	}
	
	public virtual bool isShopItemBought() {
		return shop != null && shop.theStore.isShopItemBought();
	}
	
	public virtual void buyShopItemUseGold() {
		if(shop != null)
			shop.theStore.buyShopItemUseGold();
	}
	
	/// <summary>
	/// Runs the store purchase, then reapplies purchases to player1. doubleJump is read before
	/// SetPurchases and, during the skill tutorial, given back afterwards, so the refresh cannot
	/// take away the tutorial's double jump.
	/// </summary>
	public virtual void ShoppingBehavior() {
		if(shop!=null) {
			shop.theStore.ShoppingBehavior();
			
			if(player1 != null) {
				bool isDoubleJump = isPlayerTutorialDoubleJump();
				
				player1.SetPurchases();
				
				if(needTutorialSkill) {
					if(isDoubleJump) {
						setPlayerTutorialDoubleJump(true);
					}
				}
			}
			
		}
	}
	
	/// <summary>
	/// Without a shop, the price reads "100" and the gap reads 0.
	/// </summary>
	public virtual string getItemPrice() {
		return (shop != null) ? shop.theStore.getItemPrice() : "100";
	}
	
	public virtual int gapMoney() {
		return (shop != null) ? shop.theStore.gapMoney() : 0;
	}
	
	/// <summary>
	/// Unlocks and selects the luchador costume directly in preferences.
	/// </summary>
	public virtual void BuySth(){
		EncryptedPlayerPrefs.SetString("costume","luchador");
		EncryptedPlayerPrefs.SetInt("bigHead",1);
		EncryptedPlayerPrefs.SetInt("luchador",1);
		EncryptedPlayerPrefs.SetInt("JUSTluchador",1);
		EncryptedPlayerPrefs.SetString("chosenCostume","luchador");
		EncryptedPlayerPrefs.SetInt("luchador_Flag",1);
	}
	

	
	public virtual void randBoxType() {
		boxResult = kjbx.randAccessType();
	}
	
	/// <summary>
	/// Maps buyType to a store item id. Several types share an id (3, 11 and 22 all give cologne),
	/// and unknown types give an empty string.
	/// </summary>
	public virtual string getBuyItemString() {
		string item = string.Empty;
		
		switch(buyType) {
		case 0: item = "cst_car"; break;
		case 1: item = "doubleJump";  break;
		case 2: item = "spaceShip3"; break;
		case 3: item = "cologne"; break;
		case 4: item = "menage"; break;
		case 5: item = "2chance"; break;
		case 6: item = "chicks4life"; break;
		case 7: item = "airdropParadise"; break;
		case 8: item = "cst_cz"; break;
		case 9: item = "magnet"; break;
		case 10: item = "chickhammer"; break;
		case 11: item = "cologne"; break;
		case 12: item = "blade"; break;
		case 13: item = "mines"; break;
		case 14: item = "car"; break;
		case 15: item = "coinDoubler"; break;
		case 16: item = "goldDigger"; break;
		case 17: item = "bloodMoney"; break;
		case 18: item = "menage"; break;
		case 19: item = "airdropParadise"; break;
		case 20: item = "car"; break;
		case 21: item = "chickhammer"; break;
		case 22: item = "cologne"; break;
		case 23: item = "rent6car"; break;
		
		default: break;
		}
		return item;
	}
	
	/// <summary>
	/// Maps an item id to a numeric tag, with 1 for unknown ids. Some ids share a tag; for example,
	/// cst_car and rent1car both give 2, and xslb and xslbbig both give 9.
	/// </summary>
	public static int getBuyItemTag(string item) {
		switch(item) {
		case "cst_cz" : return 24;
		case "cst_car" : return 2;
		case "rent1car" : return 2;
		case "chickhammer" : return 3;
		case "doubleJump" : return 4;
		case "3000" : return 5;
		case "chicks4life" : return 7;
		case "bloodMoney" : return 8;
		case "xslbbig" : return 9;
		case "xslb" : return 9;
		case "7000" : return 10;
		case "5" : return 11;
		case "3hearts" : return 12;
		case "menage" : return 13;
		case "rent6car" : return 14;
		case "goldDigger" : return 15;
		case "coinDoubler" : return 16;
		case "2chance" : return 17;
		case "car" : return 18;
		case "spaceShip3" : return 19;
		case "norris" : return 20;
		case "seagel" : return 21;
		case "10" : return 22;
		case "3upgrades" : return 23;
		case "15000" : return 24;
		case "airdropParadise" : return 25;
		case "mj" : return 26;
		case "santa" : return 27;
		
		default : return 1;
		}
	}
	
	/// <summary>
	/// In multiplayer, players under the forced guide use the car and leave the guide first. Then
	/// useRentCar is called for player1, and for player2 in multiplayer. After that the button's
	/// guide is hidden and the button shown.
	/// </summary>
	public virtual void onClickRentCar() {
		Debug.Log("Click Rent Car");
		if(multiplayer) {
			if(player1.forceGuide) {
				player1.useRentCar();
				player1.forceGuide = false;
			}
			
			if(player2.forceGuide) {
				player2.useRentCar();
				player2.forceGuide = false;
			}
		}
		
		bool _result1 = player1.useRentCar();
		if(multiplayer) {
			bool _result2 = player2.useRentCar();
		}
		
		if(rcBtn!=null) {
			rcBtn.hideGuide();
			rcBtn.show();
		}
	}
	
	public virtual void switchSpaceShip() {
		player1.swicthSpaceShip();
		if(multiplayer)
			player2.swicthSpaceShip();
	}
	
	/// <summary>
	/// This and ShowSSlot act only once isBeginPlaying is set, which Awake does when no missions
	/// loading screen is in progress.
	/// </summary>
	public virtual void UpdateSkillSlot() {
		if(isBeginPlaying && sSlot)
			sSlot.showPowerInfo();
	}
	
	public virtual void ShowSSlot() {
		if(isBeginPlaying && sSlot)
			sSlot.gameObject.SetActiveRecursively(true);
		UpdateSkillSlot();
	}
	
	
	/// <summary>
	/// Called at the end of Start to enable node and pause clicks.
	/// </summary>
	public virtual void StartListen(){
		Debug.Log("============================ StartListen");
		isInGame = true;
		clickNodeEnable = true;
		clickPauseEnable = true;
	}
	
	public virtual void UpdateNewBuyTips() {
		if(newBTPS!=null) {
			if(player1.spaceshipMode)
				newBTPS.showNewBuyTips(1);
			else
				newBTPS.showNewBuyTips(0);
		}
	}
	
	public virtual void UpdateRentCarBtn() {
		if(isBeginPlaying && rcBtn!=null)
			rcBtn.show();
	}
	
	/// <summary>
	/// chickSavedNum counts saves for is3chicks. KillCam's level-clear path and Awake reset it.
	/// </summary>
	public virtual void resetSavedChicks() {
		chickSavedNum=0;
	}
	
	public virtual void saveChick() {
			chickSavedNum++;
	}
	
	public virtual int getChicks() {
		return chickSavedNum;
	}
	
	/// <summary>
	/// True at 3, 6, 9 and so on, but not at 0.
	/// </summary>
	public virtual bool is3chicks() {
		return (chickSavedNum>0 && chickSavedNum%3==0)?true:false;
	}
	
	public virtual int checkChickShips() {
		return chicksToSave;
	}
	
	public virtual int getGameSections() {
		return numberOfSections;
	}
	
	public virtual void setGameSections(int sec) {
		numberOfSections = sec;
	}
	
	/// <summary>
	/// true gives both players double jump. false takes it away only if the store says doubleJump
	/// was not bought, and it leaves doubleJump as the store's selected item.
	/// </summary>
	public virtual void setPlayerTutorialDoubleJump(bool addSkill) {
		if(addSkill) {
			player1.setDoubleJump(addSkill);
			player2.setDoubleJump(addSkill);
		} else {
			setThisShopItem("doubleJump");
			if(!isShopItemBought()) {
				player1.setDoubleJump(addSkill);
				player2.setDoubleJump(addSkill);
			}
		}
		
	}
	
	public virtual bool isPlayerTutorialDoubleJump() {
		return player1.doubleJump;
	}
	
	/// <summary>
	/// Tutorial hooks for kills, all while the bloodMoney preference is 0. During the skill
	/// tutorial, before tutorialBloodMoney, a kill calls XszyTrigger(1). With tutorialBloodMoney
	/// on, each kill runs BloodMoney and the coins tip shows the first time. After the skill
	/// tutorial, the first kill per section calls XszyTrigger(5); isShowBloodMoneyed is reset by
	/// each ResetSection overload.
	/// </summary>
	public virtual void enemyDie() {
		if(needTutorialSkill && !tutorialBloodMoney && EncryptedPlayerPrefs.GetInt("bloodMoney")==0) {
			XszyTrigger(1);
		}
		
		if(tutorialBloodMoney && EncryptedPlayerPrefs.GetInt("bloodMoney") == 0) {
			
			BloodMoney();
			if(!isAddCoinsTip) {
				isAddCoinsTip = true;
				addCoinsTip.show();
			}
		}
		else if(!needTutorialSkill && !isShowBloodMoneyed && EncryptedPlayerPrefs.GetInt("bloodMoney") == 0) { //Blood money 教程
			Debug.Log("============================= BM");
			isShowBloodMoneyed = true;
			XszyTrigger(5);
		}
	}
	
	
	public virtual void StartForceGuide(){
		player1.forceGuide = true;
		if(multiplayer)
			player2.forceGuide = true;
	}
	
	public virtual void EndForceGuide() {
		player1.forceGuide = false;
		if(multiplayer)
			player2.forceGuide = false;
	}
	
	public virtual void XszyTrigger(int type) {
		if(xszy!=null)
			xszy.trigger(type);
	}
	
	/// <summary>
	/// Also enables the button's click node, which HideRentCarBtn disables again.
	/// </summary>
	public virtual void ShowRentCarBtn() {
		if(isBeginPlaying && rcBtn!=null) {
			rcBtn.show();
			((ClickEventNode)rentCarBtn.GetComponent(typeof(ClickEventNode))).myEnable = true;
		}
	}
	
	public virtual void HideRentCarBtn() {
		if(rcBtn!=null) {
			rcBtn.hide();
			((ClickEventNode)rentCarBtn.GetComponent(typeof(ClickEventNode))).myEnable = false;
		}
	}
	
	public virtual void ShowRCGuide() {
		if(rcBtn!=null)
			rcBtn.showGuide();
	}
	
	public virtual void HideRCGuide() {
		if(rcBtn!=null)
			rcBtn.hideGuide();
	}
	
	public virtual void BuyThings(string item) {
		if(cnfmbd)
			cnfmbd.showBuyMsg(item, false);
	}
	
	public virtual void BuyThingsTip(string item) {
		if(cnfmbdTip)
			cnfmbdTip.showBuyMsg(item, false);
	}
	
	public virtual void hideKJBXBuyBtn() {
		kjbx.buyBtn.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Blocks showing for one second of scaled time; at scale 2 that is half a second of real time,
	/// and it does not finish while time is frozen.
	/// </summary>
	public virtual IEnumerator BzdjHandler() {
		canShowBzdj = false;
		yield return new WaitForSeconds(1);
		canShowBzdj = true;
	}
	
	/// <summary>
	/// Opens the page, then freezes play with PauseGame2, which shows no pause menu.
	/// </summary>
	public virtual void ShowFestivalGift() {
		festivalGiftPage.SetActiveRecursively(true);
		PauseGame2();
	}
	
	/// <summary>
	/// Plays the button animation, waits half a second of real time, which still passes when the
	/// time scale is 0, then moves to the buy step and pauses without the menu.
	/// </summary>
	public virtual IEnumerator ShowRentCarPage() {
		ShopItemSimple shopItem = (ShopItemSimple)rentCarBtn.GetComponentInChildren(typeof(ShopItemSimple));
		shopItem.Play();
		
		float time = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup-time < 0.5f)
			yield return null;
		
		shopItem.ToBuy();
		
		PauseGame2();
	}
}

/*
 * Runs an in-scene store driven by touch or mouse: each frame Update reduces input to one of three
 * one-frame flags (clicked, moved, unclicked), Interact raycasts the press or release point
 * through guiCamera and starts the MenuActions coroutine with the hit button's name, or "nothing"
 * when no button is hit or the finger is dragging. MenuActions is a state machine keyed on
 * currentMenu: the store menu opens a category list, the category menu scrolls and selects
 * ShopItems, and the confirm menu finishes or cancels a purchase. WorldFunctions scrolls the
 * background and eases the open list back inside its bounds. Coin purchases subtract from myMoney
 * and save it through EncryptedPlayerPrefs; in-app items go through Beurocracy to SDKManager, and
 * PayCallback grants them. Nearly every purchase path and public helper works on the shared
 * thisShopItem field, so it must be set first, either by a tap or by setThisShopItem.
 */
using System;
using System.Collections;
using UnityScript.Lang;
using UnityEngine;
[Serializable]
public partial class ShopMenu : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened ShopMenu and is unset until
    /// some Awake has run.
    /// </summary>
    [NonSerialized]
    public static ShopMenu instance;

    /// <summary>
    /// When true, Awake opens straight into the category menu instead of the store menu.
    /// </summary>
    public bool friendsList;

    public Material bgPattern;

    public Material defaultCostume;

    /// <summary>
    /// Captured from defaultCostume in Awake so that the "No" button can put the original texture
    /// back after a costume preview.
    /// </summary>
    public Texture2D initialCostume;

    /// <summary>
    /// Set by "ForcedGoodies". While it is set, the next "Back" pressed in the category menu
    /// switches to the store menu and replays "Back" there, which leaves the shop instead of
    /// returning to the categories. The flag is then cleared.
    /// </summary>
    public bool comeAndGo;

    /// <summary>
    /// When false, Start unblocks input and the store-menu "Back" loads another scene. When true,
    /// that "Back" hands control back through shopCamera.StoreOff instead.
    /// </summary>
    public bool inGameVersion;

    /// <summary>
    /// Set only after the Costumes category opens and cleared by every MenuActions call made in the
    /// store menu. While it is set, confirmed or selected items also write the "costume" and
    /// "bigHead" prefs.
    /// </summary>
    public bool costumeRequired;

    private RaycastHit hit;

    /// <summary>
    /// While true, Update skips input handling and WorldFunctions entirely. Block sets it; Unblock
    /// clears it and also sets the menu.
    /// </summary>
    public bool blocked;

    public ShopCamera shopCamera;

    private Camera theCamera;

    public GameObject popupChar;

    /// <summary>
    /// Each badge object has a matching boolean so that LookForItems switches a badge on at most
    /// once per pass.
    /// </summary>
    public GameObject redExclamationHelpKits;

    private bool redExclamationBooleanHelpKits;

    public GameObject redExclamationShips;

    private bool redExclamationBooleanShips;

    public GameObject redExclamationCostumes;

    private bool redExclamationBooleanCostumes;

    public GameObject redExclamationCoins;

    private bool redExclamationBooleanCoins;

    public GameObject redExclamationUpgrades;

    private bool redExclamationBooleanUpgrades;

    /// <summary>
    /// Index into characterSlots for the next ExclusiveCostume call. It only ever increases, so it
    /// must stay below characterSlots.Length.
    /// </summary>
    public int costumeSlotCounter;

    /// <summary>
    /// Set in Start on IPhonePlayer and Android; selects touch 0 as the input source instead of the
    /// left mouse button.
    /// </summary>
    private bool iControls;

    private Touch touch1;

    private Ray ray;

    private Vector2 inputPos;

    public Camera guiCamera;

    private ShopItem thisShopItem;

    private float thisFloat;

    private int thisInt;

    private GameObject currentButton;

    /// <summary>
    /// clickPos and unclickPos hold the screen y of the press and of the release on a button. A
    /// release within 10 pixels of the press counts as a tap.
    /// </summary>
    private float clickPos;

    private float unclickPos;

    private float timer;

    /// <summary>
    /// Counts consecutive drag frames with no finger movement. After five such frames the scroll
    /// velocity is zeroed.
    /// </summary>
    private float FrameDelay;

    /// <summary>
    /// World-space change in finger y since the previous drag frame, measured through theCamera.
    /// </summary>
    private float fingerVelocityDelay;

    public bool clicked;

    private bool moved;

    private bool ended;

    /// <summary>
    /// Holds one of the menu ids below (store 0, category 1, confirm 4, and so on); MenuActions
    /// picks its branch from it.
    /// </summary>
    public int currentMenu;

    public int storeMenu;

    public int categoryMenu = 1;

    private int upgradesMenu = 2;

    private int shipsMenu = 3;

    private int confirmMenu = 4;

    /// <summary>
    /// Scroll velocity applied to currentItems by WorldFunctions. A press resets it to 0, and a
    /// release only counts as a tap while it is exactly 0.
    /// </summary>
    private float placeToGo;

    /// <summary>
    /// Distance by which the open list has passed its scroll bound; WorldFunctions eases placeToGo
    /// toward it.
    /// </summary>
    private float placeToGo2;

    private float lastFingerY;

    /// <summary>
    /// Coin balance loaded by ResetMoney. Every change below is written back to the "MyMoney" pref
    /// right away.
    /// </summary>
    private int myMoney;

    public TextMesh myMoneyDisplay;

    /// <summary>
    /// WorldFunctions pulls the list so that the first item is not below highestPoint and the last
    /// item is not above lowestPoint.
    /// </summary>
    public Transform highestPoint;

    public Transform lowestPoint;

    public GameObject categoriesGroup;

    public GameObject buyGroup;

    public TextMesh buyName;

    public TextMesh buyPrice;

    public MeshRenderer buyIcon;

    public MeshRenderer Torso;

    public MeshRenderer BackArm;

    public MeshRenderer BackLeg;

    public MeshRenderer FrontArm;

    public MeshRenderer FrontLeg;

    public MeshRenderer Hair;

    public MeshRenderer Head;

    public MeshRenderer Jetpack;

    private string currentReference;

    public GameObject noMoneyGroup;

    public TextMesh noMoneyName;

    public TextMesh noMoneyPrice;

    public MeshRenderer noMoneyIcon;

    public MeshRenderer noMoneyTorso;

    public MeshRenderer noMoneyBackArm;

    public MeshRenderer noMoneyBackLeg;

    public MeshRenderer noMoneyFrontArm;

    public MeshRenderer noMoneyFrontLeg;

    public MeshRenderer noMoneyHair;

    public MeshRenderer noMoneyHead;

    public MeshRenderer noMoneyJetpack;

    public GameObject goodiesGroup;

    public Transform goodies;

    public Transform firstGoodie;

    public Transform lastGoodie;

    public GameObject helpKitsGroup;

    public Transform helpKits;

    public Transform firstHelpKit;

    public Transform lastHelpKit;

    public GameObject costumesGroup;

    public Transform costumes;

    public Transform firstCostume;

    public Transform lastCostume;

    public GameObject coinsGroup;

    public Transform coins;

    public Transform firstCoin;

    public Transform lastCoin;

    /// <summary>
    /// firstItem, lastItem, currentGroup and currentItems are all set together when a category
    /// opens. WorldFunctions and the Back handlers rely on them afterwards.
    /// </summary>
    private Transform firstItem;

    private Transform lastItem;

    private GameObject currentGroup;

    private Transform currentItems;

    public GameObject upgradesGroup;

    public Transform upgrades;

    public Transform firstUpgrade;

    public Transform lastUpgrade;

    public GameObject shipsGroup;

    public Transform ships;

    public Transform firstShip;

    public Transform lastShip;

    /// <summary>
    /// True during the button-animation waits. Update then reads no input, so a second button
    /// cannot start while one action is still running.
    /// </summary>
    public bool disableButtons;

    public bool unclicked;

    /// <summary>
    /// Menu to return to when a confirm or purchase step ends; it is saved just before switching to
    /// confirmMenu.
    /// </summary>
    private int lastMenu;

    public Transform[] characterSlots;

    /// <summary>
    /// Filled once in Awake from every active ShopItem in the scene; LookForItems, FindLowestPrice,
    /// RefreshItems and setThisShopItem all walk it.
    /// </summary>
    public ShopItem[] allShopItems;

    /// <summary>
    /// Items matched against a restored product id in OnRestoreSuccessful by their inAppReference.
    /// </summary>
    public ShopItem[] inApps;

    public StoreManager storeManager;

    public AudioClip buttonTap;

    private AudioSource tapSource;

    /// <summary>
    /// While true, MenuActions returns without acting, so taps are ignored during a payment.
    /// </summary>
    private bool inPaying;

    private bool soundOff;

    /// <summary>
    /// doubleRMB and doubleRMB02 are hidden by Update once GobalData reports a nonzero double-coins
    /// value.
    /// </summary>
    public GameObject doubleRMB;

    public GameObject doubleRMB02;

    public int payIndex;
    /// <summary>
    /// The order matters. Money is loaded before LookForItems compares prices against it, and the
    /// item groups are switched on only long enough for FindObjectsOfType to see their ShopItems.
    /// </summary>
    public virtual void Awake()
    {
        instance = this;
        initialCostume = (Texture2D)defaultCostume.mainTexture;
        currentMenu = storeMenu;
        ResetMoney();
        shipsGroup.SetActiveRecursively(true);
        helpKitsGroup.SetActiveRecursively(true);
        costumesGroup.SetActiveRecursively(true);
        goodiesGroup.SetActiveRecursively(true);
        coinsGroup.SetActiveRecursively(true);
        upgradesGroup.SetActiveRecursively(true);
        // FindObjectsOfType returns only active objects, so ShopItems under a group that is still
        // inactive here would be missing from allShopItems.
        allShopItems = (ShopItem[])UnityEngine.Object.FindObjectsOfType(typeof(ShopItem));
        shipsGroup.SetActiveRecursively(false);
        helpKitsGroup.SetActiveRecursively(false);
        costumesGroup.SetActiveRecursively(false);
        goodiesGroup.SetActiveRecursively(false);
        coinsGroup.SetActiveRecursively(false);
        upgradesGroup.SetActiveRecursively(false);
        LookForItems();
        if (friendsList)
        {
            currentMenu = categoryMenu;
        }
        // theCamera is used in MenuActions to turn finger screen positions into world y for drag
        // scrolling.
        theCamera = shopCamera.gameObject.camera;
        inPaying = false;
    }

    /// <summary>
    /// Reloads the balance from prefs and redraws it. Any value above 9999999 is shown as "too
    /// much" instead; for example 12000000 shows that text, while 9999999 shows the number.
    /// </summary>
    public virtual void ResetMoney()
    {
        myMoney = EncryptedPlayerPrefs.GetInt("MyMoney");
        if (myMoney > 9999999)
        {
            myMoneyDisplay.text = "too much";
        }
        else
        {
            myMoneyDisplay.text = string.Empty + myMoney;
        }
    }

    /// <summary>
    /// Moves t to the next free character slot and makes it the first costume. If the costume list
    /// is open, firstItem is updated too, so the top scroll bound uses t at once.
    /// </summary>
    public virtual void ExclusiveCostume(Transform t)
    {
        t.position = characterSlots[costumeSlotCounter].position;
        firstCostume = t;
        if (currentGroup == costumesGroup)
        {
            firstItem = firstCostume;
        }
        costumeSlotCounter++;
    }

    /// <summary>
    /// Calls ShopHere on every item, then switches on a category's red badge when at least one
    /// unbought, unlocked, coin-priced item there costs no more than myMoney. The coins badge is
    /// only cleared in this method.
    /// </summary>
    public virtual void LookForItems()
    {
        int i = 0;
        redExclamationHelpKits.active = false;
        redExclamationBooleanHelpKits = false;
        redExclamationShips.active = false;
        redExclamationBooleanShips = false;
        redExclamationCostumes.active = false;
        redExclamationBooleanCostumes = false;
        redExclamationCoins.active = false;
        redExclamationBooleanCoins = false;
        redExclamationUpgrades.active = false;
        redExclamationBooleanUpgrades = false;
        // Example: an unbought, unlocked upgrade priced "500" lights the upgrades badge when
        // myMoney is 600, but not when it is 450.
        while (i < allShopItems.Length)
        {
            allShopItems[i].ShopHere(this);
            if (!allShopItems[i].bought)
            {
                if (!allShopItems[i].locked)
                {
                    if (!allShopItems[i].inApp)
                    {
                        if (UnityBuiltins.parseInt(allShopItems[i].price.text) <= myMoney)
                        {
                            if (!redExclamationBooleanHelpKits)
                            {
                                if (allShopItems[i].type == "helpkit")
                                {
                                    redExclamationBooleanHelpKits = true;
                                    redExclamationHelpKits.active = true;
                                }
                            }
                            // The ship with reference "spaceShip4" never lights the ships badge,
                            // even when affordable.
                            if (!redExclamationBooleanShips)
                            {
                                if (allShopItems[i].type == "ship")
                                {
                                    if (allShopItems[i].reference != "spaceShip4")
                                    {
                                        redExclamationBooleanShips = true;
                                        redExclamationShips.active = true;
                                    }
                                }
                            }
                            // The five listed costume references are skipped, so affordable
                            // costumes among them alone leave the costume badge off.
                            if (!redExclamationBooleanCostumes)
                            {
                                if (allShopItems[i].type == "costume")
                                {
                                    if (allShopItems[i].reference != "robot")
                                    {
                                        if (allShopItems[i].reference != "spaceWolf")
                                        {
                                            if (allShopItems[i].reference != "gwinch")
                                            {
                                                if (allShopItems[i].reference != "santa")
                                                {
                                                    if (allShopItems[i].reference != "elf")
                                                    {
                                                        redExclamationBooleanCostumes = true;
                                                        redExclamationCostumes.active = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            if (!redExclamationBooleanUpgrades)
                            {
                                if (allShopItems[i].type == "upgrade")
                                {
                                    redExclamationBooleanUpgrades = true;
                                    redExclamationUpgrades.active = true;
                                }
                            }
                        }
                    }
                }
            }
            i++;
        }
    }

    /// <summary>
    /// Saves the cheapest price among unbought, unlocked items that are neither hot nor in-app
    /// under "lowestPrice". For example, prices 300, 150 and 800 store 150.
    /// </summary>
    public virtual void FindLowestPrice()
    {
        int i = 0;
        int price = 0;
        // Starting value; it is stored unchanged when no item qualifies or when every qualifying
        // price is 999999 or more.
        int lowestPrice = 999999;
        while (i < allShopItems.Length)
        {
            if (!allShopItems[i].bought)
            {
                if (!allShopItems[i].locked)
                {
                    if (!allShopItems[i].hotItem && !allShopItems[i].inApp)
                    {
                        price = UnityBuiltins.parseInt(allShopItems[i].price.text);
                        if (price < lowestPrice)
                        {
                            lowestPrice = price;
                        }
                    }
                }
            }
            i++;
        }
        EncryptedPlayerPrefs.SetInt("lowestPrice", lowestPrice);
    }

    /// <summary>
    /// Passes the category string to every item's Refresh, whatever the item's own type, and then
    /// recomputes the lowest price.
    /// </summary>
    public virtual void RefreshItems(string s)
    {
        int i = 0;
        while (i < allShopItems.Length)
        {
            allShopItems[i].Refresh(s);
            i++;
        }
        FindLowestPrice();
    }

    /// <summary>
    /// When getHasBuyDoubleCoins returns 0, the amount is added twice and didBuyDoubleCoins is
    /// called; otherwise it is added once. For example, 100 coins add 200 in the first case. The
    /// display is redrawn without the "too much" cap that ResetMoney applies.
    /// </summary>
    public virtual void MakeItRain(int thisMuch)
    {
        if (GobalData.Instance.getHasBuyDoubleCoins()==0) {
            myMoney += thisMuch * 2;
            GobalData.Instance.didBuyDoubleCoins();
        }
        else
        {
            myMoney += thisMuch;
        }
        myMoneyDisplay.text = string.Empty + myMoney;
        EncryptedPlayerPrefs.SetInt("MyMoney", myMoney);
    }

    /// <summary>
    /// Store events are hooked up only on IPhonePlayer with the "storeOn" pref at 1. On other
    /// platforms storeManager keeps whatever value it had before.
    /// </summary>
    public virtual void Start()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer && EncryptedPlayerPrefs.GetInt("storeOn") == 1)
        {
            storeManager = StoreManager.GetInstance();
            StoreManager.LoadProducts(0);
            storeManager.purchaseSuccessfulEvent += OnPurchaseSuccessful;
            storeManager.purchaseFailedEvent += OnPurchaseFailed;
            storeManager.productsFetchedEvent += OnProductsFetched;
            storeManager.restoreSuccessfulEvent += OnRestoreSuccessful;
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            iControls = true;
        }
        if (!inGameVersion)
        {
            blocked = false;
        }
        // The tap AudioSource is created here at runtime, so tapSource is unset until Start has
        // run.
        tapSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
        tapSource.clip = buttonTap;
        tapSource.volume = 0.7f;
        if (EncryptedPlayerPrefs.GetInt("soundOff") == 1)
        {
            soundOff = true;
        }
        else
        {
            soundOff = false;
        }
    }

    /// <summary>
    /// Unless blocked, this turns input into the one-frame flags, runs Interact when any flag is
    /// set, and then runs WorldFunctions every frame.
    /// </summary>
    public virtual void Update()
    {

        if (GobalData.Instance.getHasBuyDoubleCoins() != 0)
        {
            doubleRMB.gameObject.SetActiveRecursively(false);
            doubleRMB02.gameObject.SetActiveRecursively(false);
        }

        // All flags are reset every frame, so clicked and unclicked are each true for a single
        // frame only.
        if (!blocked)
        {
            clicked = false;
            unclicked = false;
            moved = false;
            ended = false;
            if (!disableButtons)
            {
                // Only touch 0 is read. A Canceled phase sets no flag, so a cancelled touch
                // produces neither a release nor a tap.
                if (iControls)
                {
                    if (Input.touchCount > 0)
                    {
                        if (Input.GetTouch(0).phase == TouchPhase.Began)
                        {
                            clicked = true;
                            touch1 = Input.GetTouch(0);
                            inputPos = touch1.position;
                        }
                        else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary)
                        {
                            moved = true;
                            touch1 = Input.GetTouch(0);
                            inputPos = touch1.position;
                        }
                        else if (Input.GetTouch(0).phase == TouchPhase.Ended)
                        {
                            unclicked = true;
                            touch1 = Input.GetTouch(0);
                            inputPos = touch1.position;
                        }
                    }
                }
                else if (Input.GetMouseButtonDown(0))
                {
                    clicked = true;
                    inputPos = Input.mousePosition;
                }
                else if (Input.GetMouseButton(0))
                {
                    moved = true;
                    inputPos = Input.mousePosition;
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    unclicked = true;
                    inputPos = Input.mousePosition;
                }
            }
            if (clicked || moved || unclicked)
            {
                Interact();
            }
            // This still runs while disableButtons is set, so the list keeps easing during the
            // button waits.
            WorldFunctions();
        }
    }

    /// <summary>
    /// Press and release frames raycast for a button; drag frames and misses send "nothing", which
    /// MenuActions uses for scrolling.
    /// </summary>
    public virtual void Interact()
    {
        ray = guiCamera.ScreenPointToRay(inputPos);
        if (clicked || unclicked)
        {
            // Hits are limited to 10 units along the GUI ray and to the layers in the layer mask
            // passed as the fourth argument.
            if (Physics.Raycast(ray, out hit, 10f, 268435456))
            {
                currentButton = hit.transform.gameObject;
                if (clicked)
                {
                    clickPos = inputPos.y;
                }
                else if (unclicked)
                {
                    unclickPos = inputPos.y;
                }
                StartCoroutine_Auto(MenuActions(currentButton.name));
                print(currentButton.name);
                return;
            }
        }
        StartCoroutine_Auto(MenuActions("nothing"));
    }

    /// <summary>
    /// Sets the menu id before clearing blocked, so the first unblocked Update already acts in menu
    /// e.
    /// </summary>
    public virtual void Unblock(int e)
    {
        currentMenu = e;
        blocked = false;
    }

    public virtual void Block()
    {
        blocked = true;
    }

    /// <summary>
    /// Moves the background texture 0.1 units per second along both axes, wrapping each axis with
    /// OffsetControl. In the category menu it also scrolls the list.
    /// </summary>
    public virtual void WorldFunctions()
    {
        Vector2 offset = bgPattern.mainTextureOffset;
        offset.x = bgPattern.mainTextureOffset.x + (Time.deltaTime * 0.1f);
        bgPattern.mainTextureOffset = offset;
        offset = bgPattern.mainTextureOffset;
        offset.y = bgPattern.mainTextureOffset.y + (Time.deltaTime * 0.1f);
        bgPattern.mainTextureOffset = offset;
        offset = bgPattern.mainTextureOffset;
        offset.x = OffsetControl(bgPattern.mainTextureOffset.x);
        bgPattern.mainTextureOffset = offset;
        offset = bgPattern.mainTextureOffset;
        offset.y = OffsetControl(bgPattern.mainTextureOffset.y);
        bgPattern.mainTextureOffset = offset;
        // On a press frame the list stays still. While dragging, it follows placeToGo. Otherwise
        // it eases back inside its bounds or glides to a stop.
        if (currentMenu == categoryMenu)
        {
            if (!clicked)
            {
                if (!moved)
                {
                    // Example: if the first item sits 2 units below highestPoint and placeToGo is
                    // 0, then placeToGo becomes 0.8 this frame and the list rises by 0.08.
                    if (!(firstItem.position.y >= highestPoint.position.y))
                    {
                        placeToGo2 = highestPoint.position.y - firstItem.position.y;
                        placeToGo = SNFloatLerp(placeToGo, placeToGo2, 0.4f);
                    }
                    else if (!(lastItem.position.y <= lowestPoint.position.y))
                    {
                        placeToGo2 = lowestPoint.position.y - lastItem.position.y;
                        placeToGo = SNFloatLerp(placeToGo, placeToGo2, 0.4f);
                    }
                    else
                    {
                        // Inside the bounds, the glide velocity loses 4% of its remaining value
                        // each frame.
                        placeToGo = SNFloatLerp(placeToGo, 0f, 0.04f);
                    }
                    // The list moves by 10% of placeToGo per frame when released, against 50%
                    // while a finger drags it.
                    Vector3 itemsPosition = currentItems.position;
                    itemsPosition.y = SNFloatLerp(currentItems.position.y, currentItems.position.y + placeToGo, 0.1f);
                    currentItems.position = itemsPosition;
                }
            }
            if (moved)
            {
                Vector3 itemsPosition = currentItems.position;
                itemsPosition.y = SNFloatLerp(currentItems.position.y, currentItems.position.y + placeToGo, 0.5f);
                currentItems.position = itemsPosition;
            }
        }
    }

    /// <summary>
    /// Keeps only the fractional part by truncating toward zero. For example, 1.03 becomes 0.03 and
    /// -1.3 becomes -0.3. The integer part is left in thisInt.
    /// </summary>
    public virtual float OffsetControl(float f)
    {
        thisInt = (int)f;
        f -= thisInt;
        return f;
    }

    /// <summary>
    /// Runs synchronously up to its first yield inside the Interact call that started it, so the
    /// input flags it reads are still those of the current frame.
    /// </summary>
    public virtual IEnumerator MenuActions(string target)
    {
        Debug.Log(
            "====================== MenuActions currentMenu = " + currentMenu + "  target = " + target
            );
        // While a payment is in progress, every input is dropped.
        if (!inPaying)
        {
            // A new press records the finger's world y as the drag origin and stops any glide.
            if (clicked)
            {
                lastFingerY = theCamera.ScreenToWorldPoint(inputPos).y;
                placeToGo = 0;
            }
            // The branch is chosen from a copy of currentMenu, so a menu change made during a wait
            // does not reroute this run.
            int loc_currentMenu = currentMenu;
            if (loc_currentMenu == categoryMenu)
            {
                string loc_target = target;
                if (loc_target == "nothing")
                {
                    // The finger delta becomes the velocity. A motionless finger keeps the old
                    // velocity for five frames, and the sixth such frame zeroes it.
                    if (moved)
                    {
                        fingerVelocityDelay = theCamera.ScreenToWorldPoint(inputPos).y - lastFingerY;
                        if (fingerVelocityDelay != 0)
                        {
                            FrameDelay = 0;
                            placeToGo = fingerVelocityDelay;
                        }
                        else if (FrameDelay >= 5)
                        {
                            placeToGo = fingerVelocityDelay;
                            FrameDelay = 0;
                        }
                        else
                        {
                            FrameDelay += 1;
                        }
                        lastFingerY = theCamera.ScreenToWorldPoint(inputPos).y;
                    }
                }
                else if (loc_target == "Back")
                {
                    // Acts only on the press, not on the release of the same button.
                    if (!clicked)
                    {
                        yield break;
                    }
                    // Switches to the store menu and replays "Back" there. That replay also runs
                    // within this frame, so clicked is still true and the shop is exited.
                    if (comeAndGo)
                    {
                        currentGroup.SetActiveRecursively(false);
                        categoriesGroup.SetActiveRecursively(true);
                        currentMenu = storeMenu;
                        StartCoroutine_Auto(MenuActions("Back"));
                        comeAndGo = false;
                        yield break;
                    }
                    if (!soundOff)
                    {
                        tapSource.Play();
                    }
                    currentButton.animation.Play();
                    disableButtons = true;
                    timer = Time.time;
                    while (Time.time - timer < 1f)
                    {
                        yield return null;
                    }
                    disableButtons = false;
                    currentGroup.SetActiveRecursively(false);
                    categoriesGroup.SetActiveRecursively(true);
                    currentMenu = storeMenu;
                    // Badges are recomputed on return because purchases may have changed the
                    // balance, and GameGod is then told to update its skill slot.
                    LookForItems();
                    GameGod.instance.UpdateSkillSlot();
                }
                else if (loc_target == "Restore")
                {
                    // Only the press animation, sound and a one-second wait happen for "Restore".
                    if (!clicked)
                    {
                        yield break;
                    }
                    if (!soundOff)
                    {
                        tapSource.Play();
                    }
                    currentButton.animation.Play();
                    disableButtons = true;
                    timer = Time.time;
                    while (Time.time - timer < 1f)
                    {
                        yield return null;
                    }
                    disableButtons = false;
                }
                else
                {
                    // Any other button is treated as a ShopItem and acts on release.
                    Debug.Log(" categoryMenu default");
                    if (unclicked)
                    {
                        // A tap needs the list at rest and less than 10 pixels of vertical travel;
                        // for example, press at y 300 and release at y 305 passes. A drag that
                        // left any velocity cancels it.
                        if (placeToGo == 0)
                        {
                            if (Mathf.Abs(clickPos - unclickPos) < 10)
                            {
                                currentButton.animation.Play();
                                if (!soundOff)
                                {
                                    tapSource.Play();
                                }
                                // The tapped button must carry a ShopItem component, since its
                                // fields are read straight away.
                                thisShopItem = (ShopItem)currentButton.GetComponent("ShopItem");
                                currentReference = thisShopItem.reference;
                                disableButtons = true;
                                timer = Time.time;
                                while (Time.time - timer < 1f)
                                {
                                    yield return null;
                                }
                                // Saves the list menu before entering confirmMenu, so every exit
                                // path can return to it.
                                lastMenu = currentMenu;
                                currentMenu = confirmMenu;
                                // An owned item is selected straight away without a dialog; for
                                // costumes its big-head flag, costume name and preview texture are
                                // saved first. The menu then returns to the list.
                                if (thisShopItem.bought)
                                {
                                    thisShopItem.SetChoice();
                                    RefreshItems(thisShopItem.type);
                                    if (costumeRequired)
                                    {
                                        if (thisShopItem.bigHeadForCostumes)
                                        {
                                            EncryptedPlayerPrefs.SetInt("bigHead", 1);
                                        }
                                        else
                                        {
                                            EncryptedPlayerPrefs.SetInt("bigHead", 0);
                                        }
                                        popupChar.renderer.sharedMaterial.mainTexture = thisShopItem.secondaryMaterial.mainTexture;
                                        if (costumeRequired)
                                        {
                                            EncryptedPlayerPrefs.SetString("costume", thisShopItem.secondaryMaterial.name);
                                        }
                                    }
                                    currentMenu = lastMenu;
                                }
                                else if (thisShopItem.inApp || myMoney >= UnityBuiltins.parseInt(thisShopItem.price.text))
                                {
                                    // A coin-priced item shows the buy dialog and stays in
                                    // confirmMenu until "Yes" or "No". An in-app item goes to
                                    // payment and returns to the list.
                                    if (!thisShopItem.inApp)
                                    {
                                        buyGroup.SetActiveRecursively(true);
                                        buyIcon.sharedMaterial = thisShopItem.iconMaterial;
                                        if (thisShopItem.secondaryMaterial != null)
                                        {
                                            Torso.sharedMaterial = thisShopItem.secondaryMaterial;
                                            BackArm.sharedMaterial = thisShopItem.secondaryMaterial;
                                            BackLeg.sharedMaterial = thisShopItem.secondaryMaterial;
                                            FrontArm.sharedMaterial = thisShopItem.secondaryMaterial;
                                            FrontLeg.sharedMaterial = thisShopItem.secondaryMaterial;
                                            Hair.sharedMaterial = thisShopItem.secondaryMaterial;
                                            Head.sharedMaterial = thisShopItem.secondaryMaterial;
                                            Jetpack.sharedMaterial = thisShopItem.secondaryMaterial;
                                        }
                                        else
                                        {
                                            // Without a secondary material only the torso preview
                                            // is hidden; the other limbs keep whatever material
                                            // they had.
                                            Torso.gameObject.SetActiveRecursively(false);
                                        }
                                        buyPrice.text = thisShopItem.price.text;
                                        buyName.text = thisShopItem.title.text;
                                    }
                                    else
                                    {
                                        Beurocracy();
                                        currentMenu = lastMenu;
                                    }
                                    CheckForCostume();
                                }
                                else
                                {
                                    // When coins are short, the no-money dialog opens and the menu
                                    // stays in confirmMenu, where "No" or "Coins" leave it.
                                    noMoneyGroup.SetActiveRecursively(true);
                                    noMoneyIcon.sharedMaterial = thisShopItem.iconMaterial;
                                    if (thisShopItem.secondaryMaterial != null)
                                    {
                                        noMoneyTorso.sharedMaterial = thisShopItem.secondaryMaterial;
                                        noMoneyBackArm.sharedMaterial = thisShopItem.secondaryMaterial;
                                        noMoneyBackLeg.sharedMaterial = thisShopItem.secondaryMaterial;
                                        noMoneyFrontArm.sharedMaterial = thisShopItem.secondaryMaterial;
                                        noMoneyFrontLeg.sharedMaterial = thisShopItem.secondaryMaterial;
                                        noMoneyHair.sharedMaterial = thisShopItem.secondaryMaterial;
                                        noMoneyHead.sharedMaterial = thisShopItem.secondaryMaterial;
                                        noMoneyJetpack.sharedMaterial = thisShopItem.secondaryMaterial;
                                    }
                                    else
                                    {
                                        noMoneyTorso.gameObject.SetActiveRecursively(false);
                                    }
                                    noMoneyPrice.text = thisShopItem.price.text;
                                    noMoneyName.text = thisShopItem.title.text;
                                    CheckForCostume();
                                }
                                disableButtons = false;
                            }
                        }
                    }
                }
            }
            else
            {
                if (loc_currentMenu == storeMenu)
                {
                    // Cleared on every store-menu action, so only the Costumes branch below leaves
                    // it set.
                    costumeRequired = false;
                    string loc_target = target;
                    // Every category button follows the same steps: the press, sound and a
                    // one-second wait, then it sets the list references, swaps the category panel
                    // for the list, moves the list to y -5 and refreshes that item type.
                    if (loc_target == "HelpKits")
                    {
                        if (!clicked)
                        {
                            yield break;
                        }
                        if (!soundOff)
                        {
                            tapSource.Play();
                        }
                        currentButton.animation.Play();
                        disableButtons = true;
                        timer = Time.time;
                        while (Time.time - timer < 1f)
                        {
                            yield return null;
                        }
                        disableButtons = false;
                        currentMenu = categoryMenu;
                        currentItems = helpKits;
                        currentGroup = helpKitsGroup;
                        firstItem = firstHelpKit;
                        lastItem = lastHelpKit;
                        categoriesGroup.SetActiveRecursively(false);
                        helpKitsGroup.SetActiveRecursively(true);
                        Vector3 itemsPosition = helpKits.position;
                        itemsPosition.y = -5f;
                        helpKits.position = itemsPosition;
                        RefreshItems("helpkit");
                    }
                    else if (loc_target == "Upgrades")
                    {
                        if (!clicked)
                        {
                            yield break;
                        }
                        if (!soundOff)
                        {
                            tapSource.Play();
                        }
                        currentButton.animation.Play();
                        disableButtons = true;
                        timer = Time.time;
                        while (Time.time - timer < 1f)
                        {
                            yield return null;
                        }
                        disableButtons = false;
                        currentMenu = categoryMenu;
                        currentItems = upgrades;
                        currentGroup = upgradesGroup;
                        firstItem = firstUpgrade;
                        lastItem = lastUpgrade;
                        categoriesGroup.SetActiveRecursively(false);
                        upgradesGroup.SetActiveRecursively(true);
                        Vector3 itemsPosition = upgrades.position;
                        itemsPosition.y = -5f;
                        upgrades.position = itemsPosition;
                        RefreshItems("upgrade");
                    }
                    else if (loc_target == "Goodies")
                    {
                        // Goodies and Coins both refresh with the "coin" type.
                        thisShopItem = null;
                        if (!clicked)
                        {
                            yield break;
                        }
                        if (!soundOff)
                        {
                            tapSource.Play();
                        }
                        currentButton.animation.Play();
                        disableButtons = true;
                        timer = Time.time;
                        while (Time.time - timer < 1f)
                        {
                            yield return null;
                        }
                        disableButtons = false;
                        currentMenu = categoryMenu;
                        currentItems = goodies;
                        currentGroup = goodiesGroup;
                        firstItem = firstGoodie;
                        lastItem = lastGoodie;
                        categoriesGroup.SetActiveRecursively(false);
                        goodiesGroup.SetActiveRecursively(true);
                        Vector3 itemsPosition = goodies.position;
                        itemsPosition.y = -5f;
                        goodies.position = itemsPosition;
                        RefreshItems("coin");
                    }
                    else if (loc_target == "ForcedGoodies")
                    {
                        // Unlike the other category buttons, this one opens without needing a
                        // press and plays no sound. The one-second lockout comes after the list is
                        // shown.
                        comeAndGo = true;
                        thisShopItem = null;
                        currentMenu = categoryMenu;
                        currentItems = goodies;
                        currentGroup = goodiesGroup;
                        firstItem = firstGoodie;
                        lastItem = lastGoodie;
                        categoriesGroup.SetActiveRecursively(false);
                        goodiesGroup.SetActiveRecursively(true);
                        Vector3 itemsPosition = goodies.position;
                        itemsPosition.y = -5f;
                        goodies.position = itemsPosition;
                        RefreshItems("coin");
                        disableButtons = true;
                        timer = Time.time;
                        while (Time.time - timer < 1f)
                        {
                            yield return null;
                        }
                        disableButtons = false;
                    }
                    else if (loc_target == "Coins")
                    {
                        thisShopItem = null;
                        if (!clicked)
                        {
                            yield break;
                        }
                        if (!soundOff)
                        {
                            tapSource.Play();
                        }
                        currentButton.animation.Play();
                        disableButtons = true;
                        timer = Time.time;
                        while (Time.time - timer < 1f)
                        {
                            yield return null;
                        }
                        disableButtons = false;
                        currentMenu = categoryMenu;
                        currentItems = coins;
                        currentGroup = coinsGroup;
                        firstItem = firstCoin;
                        lastItem = lastCoin;
                        categoriesGroup.SetActiveRecursively(false);
                        coinsGroup.SetActiveRecursively(true);
                        Vector3 itemsPosition = coins.position;
                        itemsPosition.y = -5f;
                        coins.position = itemsPosition;
                        RefreshItems("coin");
                    }
                    else if (loc_target == "Costumes")
                    {
                        if (!clicked)
                        {
                            yield break;
                        }
                        if (!soundOff)
                        {
                            tapSource.Play();
                        }
                        currentButton.animation.Play();
                        disableButtons = true;
                        timer = Time.time;
                        while (Time.time - timer < 1f)
                        {
                            yield return null;
                        }
                        disableButtons = false;
                        currentMenu = categoryMenu;
                        currentItems = costumes;
                        currentGroup = costumesGroup;
                        // Uses firstCostume, which ExclusiveCostume may have replaced with a moved
                        // costume.
                        firstItem = firstCostume;
                        lastItem = lastCostume;
                        categoriesGroup.SetActiveRecursively(false);
                        costumesGroup.SetActiveRecursively(true);
                        Vector3 itemsPosition = costumes.position;
                        itemsPosition.y = -5f;
                        costumes.position = itemsPosition;
                        RefreshItems("costume");
                        // Set after the refresh, so later taps in this list write costume prefs.
                        costumeRequired = true;
                    }
                    else if (loc_target == "Ships")
                    {
                        if (!clicked)
                        {
                            yield break;
                        }
                        if (!soundOff)
                        {
                            tapSource.Play();
                        }
                        currentButton.animation.Play();
                        disableButtons = true;
                        timer = Time.time;
                        while (Time.time - timer < 1f)
                        {
                            yield return null;
                        }
                        disableButtons = false;
                        currentMenu = categoryMenu;
                        firstItem = firstShip;
                        lastItem = lastShip;
                        currentItems = ships;
                        currentGroup = shipsGroup;
                        categoriesGroup.SetActiveRecursively(false);
                        shipsGroup.SetActiveRecursively(true);
                        Vector3 itemsPosition = ships.position;
                        itemsPosition.y = -5f;
                        ships.position = itemsPosition;
                        RefreshItems("ship");
                    }
                    else if (loc_target == "Back")
                    {
                        if (!clicked)
                        {
                            yield break;
                        }
                        if (!soundOff)
                        {
                            tapSource.Play();
                        }
                        currentButton.animation.Play();
                        disableButtons = true;
                        // The lowest price is saved before the wait, and the game is saved after
                        // it, before leaving.
                        FindLowestPrice();
                        timer = Time.time;
                        while (Time.time - timer < 1f)
                        {
                            yield return null;
                        }
                        disableButtons = false;
                        SavegameUtil.Save();
                        // The outside-game store loads a scene by build index; a visit that came
                        // from the game also clears that flag, so the next visit takes the other
                        // branch.
                        if (!inGameVersion)
                        {
                            int exitDoor;
                            if (EncryptedPlayerPrefs.GetInt("cameFromGame") == 1)
                            {
                                EncryptedPlayerPrefs.SetInt("cameFromGame", 0);
                                EncryptedPlayerPrefs.SetInt("NextMenu", 4);
                                exitDoor = 1;
                            }
                            else
                            {
                                EncryptedPlayerPrefs.SetInt("NextMenu", 1);
                                exitDoor = 5;
                            }
                            Application.LoadLevel(exitDoor);
                            yield break;
                        }
                        // This reads plain PlayerPrefs, not EncryptedPlayerPrefs, before the shop
                        // camera is switched off.
                        if (PlayerPrefs.GetInt("hasAirdrop") == 1)
                        {
                            GameGod.instance.OpenParachute();
                        }
                        shopCamera.StoreOff();
                    }
                    else if (loc_target != "nothing")
                    {
                        // Any other store-menu button is a featured ShopItem. Items that are not
                        // hot are ignored and input is re-enabled at once; hot items are bought
                        // directly through Buy, followed by a 1.2 second lockout.
                        Debug.Log("default2");
                        if (!clicked)
                        {
                            yield break;
                        }
                        currentButton.animation.Play();
                        disableButtons = true;
                        if (!soundOff)
                        {
                            tapSource.Play();
                        }
                        thisShopItem = (ShopItem)currentButton.GetComponent("ShopItem");
                        currentReference = thisShopItem.reference;
                        if (!thisShopItem.hotItem)
                        {
                            disableButtons = false;
                            yield break;
                        }
                        timer = Time.time;
                        thisShopItem.Buy();
                        while (Time.time - timer < 1.2f)
                        {
                            yield return null;
                        }
                        disableButtons = false;

                    }
                }
                else
                {
                    if (loc_currentMenu == confirmMenu)
                    {
                        string loc_target = target;
                        // Hides the dialog that holds the button, returns to the list and drops
                        // the popup character. It also restores the default costume texture that a
                        // preview may have changed.
                        if (loc_target == "No")
                        {
                            if (!soundOff)
                            {
                                tapSource.Play();
                            }
                            currentButton.animation.Play();
                            disableButtons = true;
                            timer = Time.time;
                            while (Time.time - timer < 1f)
                            {
                                yield return null;
                            }
                            disableButtons = false;
                            currentButton.transform.parent.gameObject.SetActiveRecursively(false);
                            currentMenu = lastMenu;
                            RefreshItems(thisShopItem.type);
                            popupChar.SetActiveRecursively(false);
                            if (costumeRequired)
                            {
                                defaultCostume.mainTexture = initialCostume;
                            }
                        }
                        else if (loc_target == "Coins")
                        {
                            // Switches from the no-money dialog to the coins list so the player
                            // can buy currency. The previous list is hidden before currentGroup is
                            // replaced.
                            if (!soundOff)
                            {
                                tapSource.Play();
                            }
                            currentButton.animation.Play();
                            disableButtons = true;
                            timer = Time.time;
                            while (Time.time - timer < 1f)
                            {
                                yield return null;
                            }
                            currentGroup.SetActiveRecursively(false);
                            disableButtons = false;
                            currentMenu = categoryMenu;
                            currentItems = coins;
                            currentGroup = coinsGroup;
                            firstItem = firstCoin;
                            lastItem = lastCoin;
                            currentButton.transform.parent.gameObject.SetActiveRecursively(false);
                            coinsGroup.SetActiveRecursively(true);
                            Vector3 itemsPosition = coins.position;
                            itemsPosition.y = -5f;
                            coins.position = itemsPosition;
                            popupChar.SetActiveRecursively(false);
                            RefreshItems("coin");
                        }
                        else if (loc_target == "Yes")
                        {
                            if (!soundOff)
                            {
                                tapSource.Play();
                            }
                            // Costume prefs and the preview texture are written at once, before
                            // the wait; the item is granted and paid for after it.
                            if (costumeRequired)
                            {
                                EncryptedPlayerPrefs.SetString("costume", thisShopItem.secondaryMaterial.name);
                                if (thisShopItem.bigHeadForCostumes)
                                {
                                    EncryptedPlayerPrefs.SetInt("bigHead", 1);
                                }
                                else
                                {
                                    EncryptedPlayerPrefs.SetInt("bigHead", 0);
                                }
                                popupChar.renderer.sharedMaterial.mainTexture = thisShopItem.secondaryMaterial.mainTexture;
                            }
                            currentButton.animation.Play();
                            disableButtons = true;
                            timer = Time.time;
                            while (Time.time - timer < 1f)
                            {
                                yield return null;
                            }
                            disableButtons = false;
                            currentButton.transform.parent.gameObject.SetActiveRecursively(false);
                            thisShopItem.GetShopItem();
                            // The price is subtracted here without a fresh balance check; the
                            // dialog was only shown when the item was affordable at tap time.
                            myMoney -= UnityBuiltins.parseInt(thisShopItem.price.text);
                            myMoneyDisplay.text = string.Empty + myMoney;
                            EncryptedPlayerPrefs.SetInt("MyMoney", myMoney);
                            int objective = 0;
                            // Checks mission objective keys 1 to 3; any whose value equals 9 gets
                            // its "_numberOf" counter set to 1.
                            while (objective < 3)
                            {
                                if (EncryptedPlayerPrefs.GetInt("currentMission_Obj" + (objective + 1)) == 9)
                                {
                                    EncryptedPlayerPrefs.SetInt("currentMission_Obj" + (objective + 1) + "_numberOf", 1);
                                    print("entrou");
                                }
                                print(EncryptedPlayerPrefs.GetInt("currentMission_Obj" + (objective + 1)));
                                print("currentMission_Obj" + (objective + 1));
                                objective++;
                            }
                            currentMenu = lastMenu;
                            // The item is chosen automatically only when it has slots.
                            if (thisShopItem.slots.Length > 0)
                            {
                                thisShopItem.SetChoice();
                            }
                            RefreshItems(thisShopItem.type);
                            popupChar.SetActiveRecursively(false);
                        }
                    }
                    else if (loc_currentMenu == shipsMenu)
                    {
                        // These names are only logged.
                        string loc_target = target;
                        if (loc_target == "nothing")
                        {
                            print("Nothing");
                        }
                        else if (loc_target == "Achievements")
                        {
                            print(target);
                        }
                        else if (loc_target == "Leaderboards")
                        {
                            print(target);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marks a payment as running and sends it to the SDK. The Debug SDK type calls callback with
    /// "0" instead of contacting the SDK. Otherwise PayShop gets the item name, this GameObject's
    /// name and "PayCallback", the method below, so the result can reach this object.
    /// </summary>
    public virtual void Beurocracy()
    {
        inPaying = true;
        if (GameConfig.SDK == GameConfig.SDKType.Debug)
        {
            callback("0");
            return;
        }
        SDKManager.Instance.PayShop(thisShopItem.Reference2Name(), gameObject.name, "PayCallback");
        inPaying = false;
    }

    public virtual void PayCallback(string result)   {
        inPaying = false;
        // The two rental references add 1 or 6 rentals through GobalData, and the six-pack also
        // records its first-purchase flag. Any other item is granted if not yet owned, selected
        // and refreshed, with costume prefs saved when the costume list is open.
        if (SDKManager.Instance.IsPaySuccess(result))
        {
            if (thisShopItem.reference == "rent1car") {
                GobalData.Instance.addRentCar(1);
            }
            else if (thisShopItem.reference == "rent6car") {
                GobalData.Instance.addRentCar(6);
                EncryptedPlayerPrefs.SetInt("firstBuySixRentCar", 1);
            }
            else {
                if (!thisShopItem.bought)
                {
                    thisShopItem.GetShopItem();
                }
                thisShopItem.SetChoice();
                RefreshItems(thisShopItem.type);
                if (costumeRequired) {
                    EncryptedPlayerPrefs.SetString("costume", thisShopItem.secondaryMaterial.name);
                    if (thisShopItem.bigHeadForCostumes) {
                        EncryptedPlayerPrefs.SetInt("bigHead", 1);
                    }
                    else {
                        EncryptedPlayerPrefs.SetInt("bigHead", 0);
                    }
                    popupChar.renderer.sharedMaterial.mainTexture = thisShopItem.secondaryMaterial.mainTexture;
                }
            }
        }
    }

    /// <summary>
    /// Linear interpolation that clamps its factor: below 0 it returns from, above 1 it returns to.
    /// For example, from 0 to 2 at 0.4 gives 0.8.
    /// </summary>
    public virtual float SNFloatLerp(float from, float to, float howMuch)
    {
        return howMuch >= 0f ? (howMuch <= 1f ? (to - from) * howMuch + from : to) : from;
    }


    /// <summary>
    /// Unsubscribes itself, so only the first fetch marks the store as available.
    /// </summary>
    public virtual void OnProductsFetched(string message) {
        storeManager.productsFetchedEvent -= OnProductsFetched;
        Debug.Log("Products fetched!!!");
        EncryptedPlayerPrefs.SetInt("storeAvailable", 1);
    }

    public virtual void CheckForCostume() {
        if (costumeRequired)
        {
        }
    }


    /// <summary>
    /// Every inApps entry whose inAppReference equals the restored id is bought, so duplicate
    /// entries are all bought.
    /// </summary>
    public virtual void OnRestoreSuccessful(string message)
    {
        int num;
        num = default(int);
        string text;
        text = message;
        num = 0;
        while (num < inApps.Length)
        {
            if (inApps[num].inAppReference == text)
            {
                inApps[num].Buy();
                print("Yes, it is");
            }
            else
            {
                print("Nop, ain't workin");
            }
            num++;
        }
    }

    /// <summary>
    /// Buys the tapped item and then clears the reference, so a repeated event does not buy it
    /// twice.
    /// </summary>
    public virtual void OnPurchaseSuccessful(string message)
    {
        if (thisShopItem != null)
        {
            thisShopItem.Buy();
        }
        thisShopItem = null;
        Debug.Log("Bought " + message);
    }


    /// <summary>
    /// Unsubscribes itself, so only the first failure is logged.
    /// </summary>
    public virtual void OnPurchaseFailed(string message) {
        storeManager.purchaseFailedEvent -= OnPurchaseFailed;
        Debug.Log(message);
    }

    /// <summary>
    /// Picks the first item with the given reference. If none matches, thisShopItem keeps its
    /// previous value.
    /// </summary>
    public virtual void setThisShopItem(string _reference) {
        int i = 0;
        while (i < allShopItems.Length)
        {
            if (allShopItems[i].reference == _reference)
            {
                thisShopItem = allShopItems[i];
                break;
            }
            i++;
        }
    }

    public virtual bool isShopItemInAPP() {
        return thisShopItem.inApp;
    }

    /// <summary>
    /// In-app items always count as buyable. Coin items need myMoney at least the price; for
    /// example, 600 against "500" is true.
    /// </summary>
    public virtual bool isShopItemCanBuy() {
        bool bCanBuy = thisShopItem.inApp;
        if (!bCanBuy)
        {
            bCanBuy = (myMoney >= UnityBuiltins.parseInt(thisShopItem.price.text)); 
        }
        return bCanBuy;
    }

    /// <summary>
    /// Returns the price label text as shown, without parsing.
    /// </summary>
    public virtual string getItemPrice() {
        return thisShopItem.price.text;
    }

    /// <summary>
    /// Subtracts the price and saves the balance without checking it first, so callers should
    /// consult isShopItemCanBuy or gapMoney.
    /// </summary>
    public virtual void buyShopItemUseGold() {      
        myMoney -= UnityBuiltins.parseInt(thisShopItem.price.text);
        myMoneyDisplay.text = string.Empty + myMoney;
        EncryptedPlayerPrefs.SetInt("MyMoney", myMoney);
    }

    public virtual bool isShopItemBought() {
        return thisShopItem.bought;
    }

    /// <summary>
    /// Balance minus price. A negative result is the shortfall; for example, 300 against 500 gives
    /// -200.
    /// </summary>
    public virtual int gapMoney() {
        return myMoney - UnityBuiltins.parseInt(thisShopItem.price.text);
    }

    /// <summary>
    /// Runs the same purchase without any dialog or wait. Unowned coin items are paid for before
    /// they are granted, and in-app items are granted without payment here. Then the item is
    /// selected, refreshed and, for costumes, saved as the current costume.
    /// </summary>
    public virtual void ShoppingBehavior() {
        if (!thisShopItem.bought)
        {
            if (!thisShopItem.inApp) {
                buyShopItemUseGold();
            }
            thisShopItem.GetShopItem();
        }
        thisShopItem.SetChoice();
        RefreshItems(thisShopItem.type);
        if (costumeRequired)
        {
            EncryptedPlayerPrefs.SetString("costume", thisShopItem.secondaryMaterial.name);
            if (thisShopItem.bigHeadForCostumes)
            {
                EncryptedPlayerPrefs.SetInt("bigHead", 1);
            }
            else
            {
                EncryptedPlayerPrefs.SetInt("bigHead", 0);
            }
            popupChar.renderer.sharedMaterial.mainTexture = thisShopItem.secondaryMaterial.mainTexture;
        }
    }

    public virtual void Main()
    {
    }
}

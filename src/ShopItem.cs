/*
 * One purchasable entry of the store, whose button, lock state and purchase records follow
 * EncryptedPlayerPrefs keys built from its reference string. Awake and Refresh read whether the
 * item was bought and, for items with slots, whether a slot holds it, and set the button text,
 * material and collider to match. Buy goes through SDKManager or, in a standalone build, straight
 * to PayCallback; a successful payment reaches GetShopItem, which records the purchase and may
 * fill a slot through SetChoice. Reference2Translation and Reference2Name map the reference to
 * texts and product names.
 */
using System;

[Serializable()]
public class ShopItem : UnityEngine.MonoBehaviour
{
    public UnityEngine.MeshRenderer icon;
    public UnityEngine.Material iconMaterial;
    public UnityEngine.Material secondaryMaterial;
    public bool hotItem;
    public bool consumable;
    public bool packOfCoins;
    public bool packOfContinues;
    public bool inApp;
    public string inAppReference;
    public bool exclusiveCostume;
    /// <summary>
    /// Preference keys of the slots this item can fill; SetChoice writes the reference into one and
    /// VerifyChoice looks for it.
    /// </summary>
    public string[] slots;
    public UnityEngine.TextMesh title;
    public UnityEngine.SkinnedMeshRenderer buttonRenderer;
    public UnityEngine.TextMesh buttonText;
    public UnityEngine.Material greenMaterial;
    public UnityEngine.Material redMaterial;
    public UnityEngine.Material greyMaterial;
    /// <summary>
    /// Becomes true only once VerifyChoice has run; GetShopItem calls SetChoice only then.
    /// </summary>
    private bool theresChoice;
    public UnityEngine.TextMesh price;
    public int slotCounter;
    public int nSlots;
    public bool bought;
    public bool requiresPromotion;
    public int requiredPromotion;
    public UnityEngine.TextMesh description1;
    public UnityEngine.TextMesh description2;
    public ch levelToTitle;
    public ShopMenu shop;
    public string reference;
    public UnityEngine.Collider myCollider;
    private int heroLevel;
    public string type;
    public bool locked;
    public UnityEngine.GameObject redExclamation;
    public bool free;
    public bool bigHeadForCostumes;
    private string titleTranslation;
    private string line1Translation;
    private string line2Translation;
    private string strActivated;
    private string strNotActivated;
    public virtual void Awake()
    {
        strActivated = this.GetTrans("Activated");
        strNotActivated = this.GetTrans("NotActivated");
        requiresPromotion = false;
        myCollider = gameObject.collider;
        iconMaterial = icon.sharedMaterial;
        nSlots = slots.Length;
        // Upgrades other than the slot expansion itself get 2 slots, or 3 once the item 3upgrades
        // has been bought.
        if (type == "upgrade" && reference != "3upgrades")
        {
            if (EncryptedPlayerPrefs.GetInt("3upgrades") != 1)
                nSlots = 2;
            else
                nSlots = 3;
        }
        if (EncryptedPlayerPrefs.GetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("", reference)) == 1)
            bought = true;
        // The inner if takes the first else: a bought non-consumable with no slots is shown
        // activated, one with slots only when a slot holds it, and otherwise red and clickable.
        // The outer else covers items not bought, or consumable.
        if (bought && !consumable)
            if (nSlots == 0)
            {
                buttonText.text = strActivated;
                buttonRenderer.material = greenMaterial;
                myCollider.enabled = false;
            }
        else
        {
            if (VerifyChoice())
            {
                buttonText.text = strActivated;
                buttonRenderer.material = greenMaterial;
                myCollider.enabled = false;
            }
            else
            {
                buttonText.text = strNotActivated;
                buttonRenderer.material = redMaterial;
                myCollider.enabled = true;
            }
        }
        else if (requiresPromotion)
        {
            heroLevel = EncryptedPlayerPrefs.GetInt("heroLevel");
            // Locks the item while the saved hero level is below requiredPromotion: grey button,
            // "locked" price and no collider.
            if (heroLevel < requiredPromotion)
            {
                description1.text = "this item is locked! to unlock it you must";
                description2.text = "first be promoted to \"" + levelToTitle.LevelToTitle(requiredPromotion) + "\"";
                buttonRenderer.material = greyMaterial;
                price.text = "locked";
                myCollider.enabled = false;
                locked = true;
            }
        }
        // The red exclamation marker is moved up to this item's parent.
        if (!bought)
            redExclamation.transform.parent = transform.parent;
    }
    public virtual void Start()
    {
    	Reference2Translation();
    	// The string "null" marks a text with no translation, so that text keeps its current
    	// value.
    	if(title!=null && titleTranslation!="null")	
    		title.text = titleTranslation;
    	if (description1!=null && line1Translation!="null")	
    		description1.text = line1Translation;
    	if (description2!=null && line2Translation!="null")	
    		description2.text = line2Translation;
    }
    public virtual void ShopHere(ShopMenu s)
    {
        shop = s;
    }
    public virtual bool VerifyChoice()
    {
        int slot = 0;
        bool chosen = false;
        theresChoice = true;
        // Checks only the first nSlots slot keys and returns true when any of them holds this
        // reference.
        while (slot < nSlots)
        {
            string slotItem = EncryptedPlayerPrefs.GetString("" + slots[slot]);
            if (reference == slotItem)
                chosen = true;
            slot = slot + 1;
        }
        return chosen;
    }
    public virtual void Refresh(string s)
    {
        // An empty filter means the item's own type.
        if (s == string.Empty)
            s = type;
        if (bought && !consumable)
            if (nSlots == 0)
            {
                buttonText.text = strActivated;
                buttonRenderer.material = greenMaterial;
                myCollider.enabled = false;
            }
        else
        {
            if (VerifyChoice())
            {
                buttonText.text = strActivated;
                buttonRenderer.material = greenMaterial;
                myCollider.enabled = false;
                // Unlike Awake, Refresh also saves whether the item fills a slot under reference +
                // "_Flag".
                EncryptedPlayerPrefs.SetInt(reference + "_Flag", 1);
            }
            else
            {
                buttonText.text = strNotActivated;
                buttonRenderer.material = redMaterial;
                myCollider.enabled = true;
                EncryptedPlayerPrefs.SetInt(reference + "_Flag", 0);
            }
            // The exclusive costume is passed to the shop once, then the flag is cleared so later
            // refreshes skip it.
            if (exclusiveCostume && EncryptedPlayerPrefs.GetInt(reference) == 1)
            {
                shop.ExclusiveCostume(transform);
                exclusiveCostume = false;
            }
        }
        // The marker is left as it is for a "0" or "exclusive" price, items of other types and
        // in-app items.
        if (price.text == "0" || price.text == "exclusive")
            return;
        if (type != s)
            return;
        if (inApp)
            return;
        // Shown only for an unbought, unlocked item whose price fits the saved money: a price of
        // "500" with 600 saved shows it.
        if (!bought && !locked && UnityScript.Lang.UnityBuiltins.parseInt(price.text) <= EncryptedPlayerPrefs.GetInt("MyMoney"))
            redExclamation.active = true;
        else
            redExclamation.active = false;
    }
    
    /// <summary>
    /// Set while an SDK payment is pending, so repeated Buy calls start no second one; PayCallback
    /// clears it.
    /// </summary>
    private bool _IsPaying = false;
    public virtual void Buy()
    {	
		EventsManager.LogEventWithParams("PurchasedItem", "{\"Item\" : \"" + reference + "\"}");
		// Standalone builds skip the SDK and call PayCallback directly with a fixed result string.
		if (GameConfig.SDK == GameConfig.SDKType.Standalone)
		{
			PayCallback ("0;null");
		}
		else if (!_IsPaying)
		{
			SDKManager.Instance.PayShop(Reference2Name(), name, "PayCallback");
			_IsPaying = true;
		}
    }
    public virtual void SetChoice()
    {
        if (slots.Length == 0)
            return;
        if (type == "upgrade" && reference != "3upgrades")
        {
            if (EncryptedPlayerPrefs.GetInt("3upgrades") != 1)
                nSlots = 2;
            else
                nSlots = 3;
        }
        // lastSlot is one counter shared by every item, so slots are filled in turn and the oldest
        // choice is overwritten. Example with 2 slots: a saved 2 wraps to 0, slots[0] gets this
        // reference and 1 is saved; the next purchase fills slots[1] and saves 2.
        slotCounter = EncryptedPlayerPrefs.GetInt("lastSlot");
        if (slotCounter >= nSlots)
            slotCounter = 0;
        EncryptedPlayerPrefs.SetString("" + slots[slotCounter], reference);
        if (slotCounter < nSlots)
            slotCounter++;
        EncryptedPlayerPrefs.SetInt("lastSlot", slotCounter);
        EncryptedPlayerPrefs.SetInt(reference + "_Flag", 1);
    }
    
    public virtual void PayCallback(string result)
    {
		_IsPaying = false;
		// The item is granted only when SDKManager reports the result as successful; the pending
		// flag is cleared either way.
		if (SDKManager.Instance.IsPaySuccess(result))
		{
			GetShopItem();
		}
		
    }
    
    public virtual void GetShopItem()
    {
        // Nested ifs: packOfContinues and packOfCoins are only read for consumables. A continues
        // pack adds the number in reference, so "10" adds 10 continues; a coin pack passes its
        // number to MakeItRain; other consumables only set the reference and JUST keys.
        if (consumable)
            if (packOfContinues)
                EncryptedPlayerPrefs.SetInt("continues", EncryptedPlayerPrefs.GetInt("continues") + UnityScript.Lang.UnityBuiltins.parseInt(reference));
        else if (packOfCoins)
            ShopMenu.instance.MakeItRain(UnityScript.Lang.UnityBuiltins.parseInt(reference));
        else
        {
            EncryptedPlayerPrefs.SetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("", reference), 1);
            EncryptedPlayerPrefs.SetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("JUST", reference), 1);
        }
        else
        {
            // Non-consumables record the same two keys, then switch the button to activated and
            // stop taking clicks.
            EncryptedPlayerPrefs.SetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("", reference), 1);
            EncryptedPlayerPrefs.SetInt(Boo.Lang.Runtime.RuntimeServices.op_Addition("JUST", reference), 1);
            if (type == "helpkit" && ShopMenu.instance.inGameVersion)
                UnityEngine.PlayerPrefs.SetInt("hasAirdrop", 1);
            buttonText.text = strActivated;
            bought = true;
            buttonRenderer.material = greenMaterial;
            myCollider.enabled = false;
            if (theresChoice)
                SetChoice();
        }
    }
    
    /// <summary>
    /// Nine references map to fixed names; any other goes through ReadConfig.WordFormat.
    /// </summary>
    public virtual string Reference2Name()
    {
        if (reference == "10")
            return "Continues10";
        if (reference == "5")
            return "Continues5";
        if (reference == "3hearts")
            return "ThreeHearts";
        if (reference == "3upgrades")
            return "ThreeSkillSlot";
        if (reference == "2chance")
            return "TwoChance";
        if (reference == "3000")
            return "FullWallet";
        if (reference == "7000")
            return "MoneyBag";
        if (reference == "15000")
            return "Millionaire";
        if (reference == "spacesheep")
            return "SpaceSheep";
        return ReadConfig.WordFormat(reference);
    }
    /// <summary>
    /// Texts start as "null" so Start can tell which ones were assigned. The nine fixed references
    /// set only a title and one description line; other references also look up a Desc2 line.
    /// </summary>
    public virtual void Reference2Translation()
    {
        titleTranslation = "null";
        line1Translation = "null";
        line2Translation = "null";
    	if (reference == "10") 
    	{
    		titleTranslation = GetTrans("Continues10");
    		line1Translation = GetTrans("Continues10Desc");
    	}
    	else if (reference == "5") 
    	{
    		titleTranslation = GetTrans("Continues5");
    		line1Translation = GetTrans("Continues5Desc");
    	}
    	else if (reference == "3hearts")
    	{
    		titleTranslation = GetTrans("ThreeHearts");
    		line1Translation = GetTrans("ThreeHeartsDesc");
    	}
    	else if (reference == "3upgrades")
    	{
    		titleTranslation = GetTrans("ThreeSkillSlot");
    		line1Translation = GetTrans("ThreeSkillSlotDesc");
    	}
    	else if (reference == "2chance")
    	{
    		titleTranslation = GetTrans("TwoChance");
    		line1Translation = GetTrans("TwoChanceDesc");
    	}
    	else if (reference == "3000")
    	{
    		titleTranslation = GetTrans("FullWallet");
    		line1Translation = GetTrans("FullWalletDesc");
    	}
    	else if (reference == "7000")
    	{
    		titleTranslation = GetTrans("MoneyBag");
    		line1Translation = GetTrans("MoneyBagDesc");
    	}
    	else if (reference == "15000")
    	{
    		titleTranslation = GetTrans("Millionaire");
    		line1Translation = GetTrans("MillionaireDesc");
    	}
    	else if (reference == "spacesheep")
    	{
    		titleTranslation = GetTrans("SpaceSheep");
    		line1Translation = GetTrans("SpaceSheepDesc");
    	} 
    	else 
    	{
    		string theReference = ReadConfig.WordFormat(reference);
            string referenceDesc = theReference + "Desc";
            string referenceDesc2 = theReference + "Desc2";
            titleTranslation = GetTrans(theReference);
            line1Translation = GetTrans(referenceDesc);
            line2Translation = GetTrans(referenceDesc2);	    	
    	}
    }
    
    /// <summary>
    /// Looks the key up in ReadConfig's loaded content.
    /// </summary>
    public virtual string GetTrans(string name)
    {
        return ReadConfig.Instance.Content(name);
    }
    public virtual void Main()
    {
    }
}

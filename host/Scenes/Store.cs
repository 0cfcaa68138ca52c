// Scene 3, the store: ShopMenu beside its ShopCamera, the category page, one page per category with a
// ShopItem for every item the code names, the buy and no-money dialogs. StoreUI also serves the run's
// in-run store.
using UnityEngine;
using static Kit;

public static partial class Scenes
{
	const float RowGap = 1.2f;

	// Per page: "reference:price" in coins; "$" = real money at ReadConfig's price (or the $number after
	// it when ReadConfig has no node for it).
	static readonly string[] HelpKitItems = { "airdropParadise:$", "magnet:1000", "cologne:1500", "mines:2000", "chickhammer:2500", "blade:3000", "car:3500" };
	static readonly string[] UpgradeItems = { "doubleJump:$", "bloodMoney:$", "goldDigger:$", "coinDoubler:$", "menage:$", "chicks4life:$", "3hearts:$", "2chance:$", "3upgrades:$" };
	static readonly string[] ShipItems = { "spaceShip2:5000", "spaceShip3:$", "spaceShip4:8000" };
	static readonly string[] CostumeItems = { "hero:0", "badchick:2000", "vintage:2500", "scarecrow:3000", "spaceape:3000", "luchador:4000", "dragon:4000", "hypersuit:5000", "spacesheep:5000",
		"elf:6000", "gwinch:6000", "santa:6000", "robot:8000", "spaceWolf:8000", "mj:$", "norris:$", "seagel:$" };
	static readonly string[] GoodieItems = { "10:$", "5:$", "rent1car:$", "rent6car:$", "cst_car:$2", "cst_cz:$20" };
	static readonly string[] CoinItems = { "3000:$", "7000:$", "15000:$" };

	static void Store()
	{
		// MainMenu-like holder of GameGod.instance (ShopCamera.OnEnable, category Back); the run's Start stays off.
		GameGod god = Obj("GameGod").Add<GameGod>();
		god.menuVersion = true;
		god.audioSource = Audio(god.gameObject);
		god.enabled = false;
		StoreUI(0, false);
	}

	/// <summary>The store's camera (ShopCamera, also the GUI camera) and, beside it at x (y stays 0: ShopMenu opens
	/// each list at world y = -5), ShopMenu with all its pages; not under the camera, which StoreOn/StoreOff switch
	/// on and off whole.</summary>
	public static ShopCamera StoreUI(float x, bool inGame)
	{
		Camera cam = Cam(inGame ? "ShopCamera" : "Store Camera", tag: "Shop");
		cam.transform.position = new Vector3(x, 0, -10);
		ShopCamera sc = cam.gameObject.Add<ShopCamera>();
		sc.audioListener = cam.gameObject.Add<AudioListener>();
		Transform root = Obj("Store", null, x, 0, 0, GuiLayer).transform;
		ShopMenu m = Obj("ShopMenu", root).AddComponent<ShopMenu>();
		sc.theStore = m;
		m.shopCamera = sc;
		m.guiCamera = cam;
		m.inGameVersion = m.blocked = inGame;
		m.bgPattern = Mat("bgPattern");
		m.defaultCostume = Mat("defaultCostume");
		m.defaultCostume.mainTexture = new Texture2D(1, 1);
		m.buttonTap = Sound("buttonTap");
		m.myMoneyDisplay = Text("MyMoney", root, "", 5.5f, 4.4f);
		m.highestPoint = Obj("highestPoint", root, 0, 2.8f).transform;
		m.lowestPoint = Obj("lowestPoint", root, 0, -4.2f).transform;
		m.popupChar = Art("popupChar", root, 4, 0).gameObject.Off();
		m.popupChar.renderer.sharedMaterial = m.defaultCostume;
		m.characterSlots = new Transform[0];

		// The category page.
		m.categoriesGroup = Obj("Categories", root, 0, 0, 0, GuiLayer);
		Transform cats = m.categoriesGroup.transform;
		m.redExclamationHelpKits = Category<TextHelpKits>(cats, "HelpKits", -4, 2);
		m.redExclamationUpgrades = Category<TextUpgrades>(cats, "Upgrades", 0, 2);
		Category<TextGoodies>(cats, "Goodies", 4, 2);
		m.redExclamationCostumes = Category<TextCostumes>(cats, "Costumes", -4, 0);
		m.redExclamationShips = Category<TextShips>(cats, "Ships", 0, 0);
		m.redExclamationCoins = Category<TextCoins>(cats, "Coins", 4, 0);
		Button("Back", cats, -6.5f, 4.4f);
		ShopItem hot = Item(Obj("Hot", cats, 0, -2.5f, 0, GuiLayer).transform, 0, "3000:$", "coin", new string[0]);
		hot.name = "HotItem";
		hot.hotItem = true;
		Text("HotSale", hot.transform, "", 0, 0.6f).gameObject.Add<TextHotSale>();
		m.doubleRMB = Art("doubleRMB", hot.transform, 5, 0.4f).gameObject;

		// One page per category, each with its own Back.
		Page(root, "HelpKitsPage", HelpKitItems, "helpkit", new string[0], out m.helpKitsGroup, out m.helpKits, out m.firstHelpKit, out m.lastHelpKit);
		Page(root, "UpgradesPage", UpgradeItems, "upgrade", new[] { "upgrade1", "upgrade2", "upgrade3" }, out m.upgradesGroup, out m.upgrades, out m.firstUpgrade, out m.lastUpgrade);
		Page(root, "ShipsPage", ShipItems, "ship", new string[0], out m.shipsGroup, out m.ships, out m.firstShip, out m.lastShip);
		Page(root, "CostumesPage", CostumeItems, "costume", new[] { "chosenCostume" }, out m.costumesGroup, out m.costumes, out m.firstCostume, out m.lastCostume);
		Page(root, "GoodiesPage", GoodieItems, "coin", new string[0], out m.goodiesGroup, out m.goodies, out m.firstGoodie, out m.lastGoodie);
		Page(root, "CoinsPage", CoinItems, "coin", new string[0], out m.coinsGroup, out m.coins, out m.firstCoin, out m.lastCoin);
		Transform goodies = m.goodiesGroup.transform, coins = m.coinsGroup.transform;
		goodies.gameObject.Add<TextGoodiesPage>();
		Text("TitleItemStore", goodies, "", 0, 4.4f);
		Text("TitleUpdateStore", goodies, "", 0, 3.8f);
		coins.gameObject.Add<TextCoinsPage>();
		Text("TitleGetCoin", coins, "", 0, 4.4f);
		Text("TitleGetMoreCoin", coins, "", 0, 3.8f);
		Transform restore = Button("Restore", Obj("RestoreParent", coins, 0, 0, 0, GuiLayer).transform, 6.5f, 4.4f).transform;
		Text("Text1", restore);
		Text("Text2", restore);
		m.doubleRMB02 = Art("doubleRMB02", coins, 5, 3.8f).gameObject;

		// The dialogs, in front of the pages; their buttons are direct children (a tap hides the parent).
		m.buyGroup = Dialog(m, root, "BuyDialog", "", "Yes", "No", out m.buyName, out m.buyPrice, out m.buyIcon);
		m.noMoneyGroup = Dialog(m, root, "NoMoneyDialog", "noMoney", "Coins", "No", out m.noMoneyName, out m.noMoneyPrice, out m.noMoneyIcon);
		return sc;
	}

	/// <summary>The run's shop building (GameGod.theShop), 0.8 above whichever planet NewSection hangs it on,
	/// and under it ShopTrigger: a trigger round the building that player 1's trigger passes through as it
	/// runs over the planet's top (some 100 degrees of each lap), the "tap to enter" sign (off until the
	/// player arrives) and its sounds.</summary>
	public static TutorialParallax ShopBuilding()
	{
		TutorialParallax shop = Obj("ShopPlanet", null, 0, 0.8f, 0).Add<TutorialParallax>();
		shop.store = shop.worldObject = true;
		GameObject g = Obj("ShopTrigger", shop.transform);
		g.Add<SphereCollider>().isTrigger = true;
		ShopTrigger t = g.Add<ShopTrigger>();
		t.tapToEnter = Art("tapToEnter", shop.transform, 0, 0.4f);
		t.tapToEnter.enabled = false;
		Clips(t.tapToEnter.gameObject, Clip("tapToEnter", 1)).playAutomatically = false;
		t.mySound = g.Add<SoundPlayer>();
		t.mySound.myAudioSource = Audio(g);
		t.mySound.mySound = Sound("shopArrive");
		t.mySound.mySound2 = Sound("shopEnter");
		return shop;
	}

	static GameObject Category<T>(Transform cats, string name, float x, float y) where T : Component
	{
		GameObject b = Button(name, cats, x, y, 3, 1.5f);
		b.Add<T>();
		Text("Title1", b.transform, "", 0, 0.3f);
		Text("Title2", b.transform, "", 0, -0.3f);
		return Art("redExclamation" + name, b.transform, 1.3f, 0.6f).gameObject;
	}

	/// <summary>A category page: Back, its item rows under "Items" and the scroll markers "Top" and "End"
	/// ("End" at least six rows down, so a short list still spans the view between the scroll bounds).</summary>
	static void Page(Transform root, string name, string[] entries, string type, string[] slots,
		out GameObject group, out Transform items, out Transform first, out Transform last)
	{
		group = Obj(name, root, 0, 0, 0, GuiLayer);
		Button("Back", group.transform, -6.5f, 4.4f);
		items = Obj("Items", group.transform, 0, -5, 0, GuiLayer).transform;
		first = Obj("Top", items).transform;
		for (int i = 0; i < entries.Length; i++)
			Item(items, i, entries[i], type, entries[i].StartsWith("3upgrades") ? new string[0] : slots);
		last = Obj("End", items, 0, -Mathf.Max(entries.Length - 1, 6) * RowGap).transform;
		group.Off();
	}

	/// <summary>One row: the ShopItem on a button named like its reference (the billing answer's target).</summary>
	static ShopItem Item(Transform items, int row, string entry, string type, string[] slots)
	{
		string reference = entry.Substring(0, entry.IndexOf(':')), price = entry.Substring(entry.IndexOf(':') + 1);
		GameObject g = Button(reference, items, 0, -row * RowGap, 12, 1.1f);
		Transform t = g.transform;
		ShopItem s = g.Add<ShopItem>();
		s.reference = reference;
		s.type = type;
		s.slots = slots;
		s.inApp = price.StartsWith("$");
		s.consumable = type == "coin";
		s.packOfCoins = s.consumable && reference.EndsWith("000");
		s.packOfContinues = reference == "10" || reference == "5";
		s.bigHeadForCostumes = reference == "luchador";
		if (s.inApp)
		{
			string served = ReadConfig.Instance.GetShop(s.Reference2Name(), "price");
			price = served != "null" ? served : price.Substring(1);
		}
		if (type == "costume")
		{
			// Costume textures are named like the costume key that CharacterChoice matches ("Chick1" is the hero).
			s.secondaryMaterial = Mat(reference == "hero" ? "Chick1" : reference);
			s.secondaryMaterial.mainTexture = new Texture2D(1, 1) { name = s.secondaryMaterial.name };
		}
		s.icon = Art("Icon", t, -5.2f);
		s.icon.sharedMaterial = Mat(reference + "Icon");
		s.title = Text("Title", t, reference, -4, 0.3f);
		s.description1 = Text("Desc1", t, "", -4, -0.1f);
		s.description2 = Text("Desc2", t, "", -4, -0.4f);
		s.price = Text("Price", t, price, 3, 0);
		GameObject button = Obj("Button", t, 4.8f, 0, 0, GuiLayer);
		s.buttonRenderer = button.Add<SkinnedMeshRenderer>();
		s.buttonText = Text("ButtonText", button.transform);
		s.greenMaterial = Mat("green");
		s.redMaterial = Mat("red");
		s.greyMaterial = Mat("grey");
		s.redExclamation = Art("redExclamation", t, 5.8f, 0.4f).gameObject;
		return s;
	}

	static GameObject Dialog(ShopMenu m, Transform root, string name, string prefix, string button1, string button2,
		out TextMesh title, out TextMesh price, out MeshRenderer icon)
	{
		GameObject d = Obj(name, root, 0, 0, -1, GuiLayer);
		Button(button1, d.transform, -1.5f, -2.5f, 2, 1);
		Button(button2, d.transform, 1.5f, -2.5f, 2, 1);
		title = Text("Name", d.transform, "", 0, 2);
		price = Text("Price", d.transform, "", 0, 1.4f);
		icon = Art("Icon", d.transform, -3, 0);
		// The costume preview's body parts (Torso, BackArm, ...; noMoneyTorso, ... for the no-money dialog).
		foreach (string part in new[] { "Torso", "BackArm", "BackLeg", "FrontArm", "FrontLeg", "Hair", "Head", "Jetpack" })
			typeof(ShopMenu).GetField(prefix + part).SetValue(m, Art(part, d.transform, 3, 0));
		return d.Off();
	}
}

/*
 * Store tests, mostly started from the main menu's Store button, plus the in-run shop on a
 * section's first planet. They cover opening and leaving each category page and dragging the
 * costumes list. They also cover buying with coins through a Yes dialog, equipping owned upgrades
 * and costumes, and the lowestPrice badge. The last two tests check how the in-run shop takes bank
 * money before run coins. Buttons and pages are checked through GameObject.Find paths under Store,
 * so those object names are part of what is tested.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests
{
	static Run Store(params string[] saved)
	{
		Run run = new Run(saved);
		// Waits three seconds for the menu and four for the store, then checks that the store
		// scene actually loaded.
		run.Do("wait 3", "tap Store", "wait 4");
		Assert.Equal("Store", run.Scenes);
		return run;
	}

	/// <summary>
	/// Returns the world y of the object at that path; it throws if nothing is found there.
	/// </summary>
	static float Y(string path) => GameObject.Find(path).transform.position.y;

	[Fact]
	public void J15_TheStoreOpensEachCategoryScrollsAndSavesOnItsWayBackToTheMenu()
	{
		using Run run = Store("hero", "1", "MyMoney", "1200");
		// Each category page replaces the Categories group, and Back brings that group back.
		foreach (string c in new[] { "HelpKits", "Upgrades", "Goodies", "Costumes", "Ships", "Coins" })
		{
			run.Do("tap " + c, "wait 2");
			Assert.NotNull(GameObject.Find("Store/" + c + "Page"));
			Assert.Null(GameObject.Find("Store/Categories"));
			run.Do("tap Back", "wait 2");
			Assert.NotNull(GameObject.Find("Store/Categories"));
		}
		run.Do("tap Costumes", "wait 2");
		float top = Y("Store/CostumesPage/Items");
		// Four touches without a release drag from y 100 to 550, and the items must rise more than
		// 3 units.
		run.Do("touch 480 100", "touch 480 250", "touch 480 400", "touch 480 550", "release", "wait 1");
		Assert.True(Y("Store/CostumesPage/Items") > top + 3);
		run.Do("tap Back", "wait 2", "tap Back", "wait 1.5");
		// The file is read after the two Backs but before the menu has loaded, so lowestPrice is
		// already written to prefs.txt in Run's tab-separated form.
		Assert.Contains("lowestPrice\t1500", File.ReadAllText(Path.Combine(run.Prefs, "prefs.txt")));
		run.Do("wait 2");
		Assert.Equal("Menu", run.Scenes);
		Assert.Equal(1, run.Int("NextMenu"));
	}

	[Fact]
	public void J16_CoinsBuyAShipAfterYesAnOwnedUpgradeIsEquippedByATap()
	{
		using Run run = Store("MyMoney", "6000", "bloodMoney", "1", "goldDigger", "1", "currentMission_Obj1", "9");
		// The ship dialog leaves money alone until Yes. 6000 − 1000 shows that spaceShip2 costs
		// 5000.
		run.Do("tap Ships", "wait 2", "tap spaceShip2", "wait 1.5");
		Assert.NotNull(GameObject.Find("Store/BuyDialog"));
		Assert.Equal(6000, run.Int("MyMoney"));
		run.Do("tap Yes", "wait 1.5");
		Assert.Null(GameObject.Find("Store/BuyDialog"));
		Assert.Equal(1000, run.Int("MyMoney"));
		Assert.Equal(1, run.Int("spaceShip2"));
		Assert.Equal(1, run.Int("JUSTspaceShip2"));
		// The purchase advances objective 1 to 1.
		Assert.Equal(1, run.Int("currentMission_Obj1_numberOf"));
		// Owned upgrades are equipped by a tap with no charge. The two slots are compared sorted,
		// so either upgrade may sit in either slot.
		run.Do("tap Back", "wait 2", "tap Upgrades", "wait 2", "tap bloodMoney", "wait 1.5", "tap goldDigger", "wait 1.5");
		Assert.Equal(new[] { "bloodMoney", "goldDigger" }, new[] { PlayerPrefs.GetString("upgrade1"), PlayerPrefs.GetString("upgrade2") }.OrderBy(s => s));
		Assert.Equal(1000, run.Int("MyMoney"));
	}

	[Fact]
	public void TheExactPriceIsEnoughAndOneCoinLessOffersTheCoinsPageInsteadOfYes()
	{
		using (Run run = Store("hero", "1", "MyMoney", "2000"))
		{
			// badchick costs 2000, so exactly 2000 buys it and leaves 0.
			run.Do("tap Costumes", "wait 2", "tap badchick", "wait 1.5", "tap Yes", "wait 1.5");
			Assert.Equal(0, run.Int("MyMoney"));
			Assert.Equal(1, run.Int("badchick"));
		}
		using (Run run = Store("hero", "1", "MyMoney", "1999"))
		{
			// At 1999 the buy dialog does not open. Tapping No, then the item again and then
			// Coins, lands on the Coins page, with the costumes page and the no-money dialog gone
			// and nothing bought.
			run.Do("tap Costumes", "wait 2", "tap badchick", "wait 1.5");
			Assert.Null(GameObject.Find("Store/BuyDialog"));
			run.Do("tap No", "wait 1.5", "tap badchick", "wait 1.5", "tap Coins", "wait 1.5");
			Assert.NotNull(GameObject.Find("Store/CoinsPage"));
			Assert.Null(GameObject.Find("Store/CostumesPage"));
			Assert.Null(GameObject.Find("Store/NoMoneyDialog"));
			Assert.Equal(1999, run.Int("MyMoney"));
			Assert.Equal(0, run.Int("badchick"));
		}
	}

	[Fact]
	public void ABoughtCostumeIsWornAndOwnedOnesAreSwitchedByATapForFree()
	{
		using Run run = Store("hero", "1", "chosenCostume", "hero", "MyMoney", "2600");
		// vintage costs 2500 of the 2600 and is worn at once.
		run.Do("tap Costumes", "wait 2", "tap vintage", "wait 1.5", "tap Yes", "wait 1.5");
		Assert.Equal(100, run.Int("MyMoney"));
		Assert.Equal("vintage", PlayerPrefs.GetString("chosenCostume"));
		Assert.Equal("vintage", PlayerPrefs.GetString("costume"));
		Assert.Equal(0, run.Int("hero_Flag"));
		run.Do("tap vintage", "wait 1.5", "tap hero", "wait 1.5");
		Assert.Equal("hero", PlayerPrefs.GetString("chosenCostume"));
		// The hero costume is stored as Chick1, not under its item name.
		Assert.Equal("Chick1", PlayerPrefs.GetString("costume"));
		Assert.Equal(1, run.Int("vintage"));
		Assert.Equal(100, run.Int("MyMoney"));
	}

	[Fact]
	public void OwnedUpgradesTakeTwoSlotsInTurnOrThreeWithTheThirdSlot()
	{
		string[] owned = { "doubleJump", "1", "bloodMoney", "1", "goldDigger", "1" };
		string[] taps = { "tap Upgrades", "wait 2", "tap doubleJump", "wait 1.5", "tap bloodMoney", "wait 1.5", "tap goldDigger", "wait 1.5" };
		using (Run run = Store(owned))
		{
			// There are two slots, so the third tap pushes out doubleJump, the first one equipped,
			// and its flag drops to 0.
			run.Do(taps);
			Assert.Equal(new[] { "bloodMoney", "goldDigger" }, new[] { "upgrade1", "upgrade2" }.Select(PlayerPrefs.GetString).OrderBy(s => s));
			Assert.Equal(new[] { 0, 1, 1 }, new[] { "doubleJump_Flag", "bloodMoney_Flag", "goldDigger_Flag" }.Select(run.Int));
		}
		// With 3upgrades owned, all three stay equipped.
		using (Run run = Store(owned.Concat(new[] { "3upgrades", "1" }).ToArray()))
		{
			run.Do(taps);
			Assert.Equal(new[] { "bloodMoney", "doubleJump", "goldDigger" }, new[] { "upgrade1", "upgrade2", "upgrade3" }.Select(PlayerPrefs.GetString).OrderBy(s => s));
		}
	}

	[Fact]
	public void TheLowestPriceMarkSkipsOwnedAndRealMoneyItemsAndTheMenuBadgeFollowsIt()
	{
		using Run run = new Run("hero", "1", "MyMoney", "1600");
		run.Do("wait 3");
		Assert.NotNull(GameObject.Find("rightMenu/Store/redExclamation"));
		run.Do("tap Store", "wait 4");
		Assert.NotNull(GameObject.Find("Store/Categories/HelpKits/redExclamationHelpKits"));
		Assert.Null(GameObject.Find("Store/Categories/Costumes/redExclamationCostumes"));
		run.Do("tap HelpKits", "wait 2");
		Assert.Equal(1500, run.Int("lowestPrice"));
		// Buying cologne for 1500 leaves 100 and moves lowestPrice to 2000, which is out of reach,
		// so both badges go.
		run.Do("tap cologne", "wait 1.5", "tap Yes", "wait 1.5");
		Assert.Equal(2000, run.Int("lowestPrice"));
		run.Do("tap Back", "wait 2");
		Assert.Null(GameObject.Find("Store/Categories/HelpKits/redExclamationHelpKits"));
		run.Do("tap Back", "wait 4");
		Assert.Equal("Menu", run.Scenes);
		Assert.Null(GameObject.Find("rightMenu/Store/redExclamation"));
	}

	[Fact]
	public void J17_AtTheShopPlanetARunEntersTheStoreSpendsBankThenRunCoinsAndRunsOn()
	{
		using Run run = new Run("hasSave", "1", "saveMode", "1", "SP_Section", "1", "SP_specificSection", "2", "SP_player1Hearts", "3",
			"SP_player1Coins", "700", "tutorial", "1", "MyMoney", "1000");
		run.Do("wait 9");
		GameGod god = GameGod.instance;
		Player p1 = god.player1;
		// The shop hangs on the first planet of the section.
		Assert.Equal(god.section.firstPlanet, god.theShop.transform.parent);
		MeshRenderer sign = god.theShop.transform.Find("tapToEnter").GetComponent<MeshRenderer>();
		// Waits up to 150 × 0.03 s = 4.5 s for the tap-to-enter sign.
		for (int i = 0; i < 150 && !sign.enabled; i++) run.Do("wait 0.03");
		run.Do("touch 240 320", "release", "wait 1.5");
		Assert.True(p1.inStore);
		// Inside, the money shown is the bank plus the run coins: 1000 + 700 = 1700. Cologne's
		// 1500 takes the bank's 1000 first and then 500 of the run coins, leaving 200 coins and an
		// empty bank once the store closes.
		Assert.Contains("MyMoney: 1700", run.Do("show"));
		run.Do("tap HelpKits", "wait 2", "tap cologne", "wait 1.5", "tap Yes", "wait 1.5");
		Assert.Equal(new[] { 1, 200 }, new[] { run.Int("cologne"), run.Int("MyMoney") });
		run.Do("tap Back", "wait 2", "tap Back", "wait 2");
		Assert.Equal(0, run.Int("MyMoney"));
		Assert.Contains("Coins1: 200", run.Do("show"));
		Assert.False(p1.inStore || god.shop.gameObject.activeSelf);
		Vector3 at = p1.myTransform.position;
		run.Do("wait 0.5");
		// Back outside, the player runs on.
		Assert.NotEqual(at, p1.myTransform.position);
	}

	[Fact]
	public void InTwoPlayersTheShopSignStaysForPlayerOneWhenPlayerTwoLeavesAndPlayerTwosCoinsPayWhatIsLeft()
	{
		using Run run = new Run("hasSave", "1", "saveMode", "2", "multiplayer", "1", "MP_Section", "1", "MP_specificSection", "2", "MP_player1Hearts", "3",
			"MP_player2Hearts", "3", "MP_player1Coins", "300", "MP_player2Coins", "500", "tutorial", "1", "MyMoney", "1000");
		run.Do("wait 9");
		GameGod god = GameGod.instance;
		Player p1 = god.player1, p2 = god.player2;
		MeshRenderer sign = god.theShop.transform.Find("tapToEnter").GetComponent<MeshRenderer>();
		for (int i = 0; i < 150 && !sign.enabled; i++) run.Do("wait 0.03");
		// Player 2 passes the shop and is then moved under the first planet, yet the sign stays
		// lit for player 1.
		p2.StartCoroutine(p2.OverridePosition(p1.myTransform.position));	// player 2 comes by the shop and goes on
		run.Do("wait 0.1");
		p2.StartCoroutine(p2.OverridePosition(god.section.firstPlanet.position + new Vector3(0, -0.6f, 0)));
		run.Do("wait 0.1");
		Assert.True(sign.enabled);
		run.Do("touch 240 320", "release", "wait 1.5");
		Assert.True(p1.inStore);
		run.Do("tap HelpKits", "wait 2", "tap cologne", "wait 1.5", "tap Yes", "wait 1.5", "tap Back", "wait 2", "tap Back", "wait 2");
		// 1800 is available for a 1500 price. It takes the bank's 1000, player 1's 300, and then
		// 200 of player 2's 500, leaving player 2 with 300.
		Assert.Equal(new[] { 1, 0, 0, 300 }, new[] { run.Int("cologne"), run.Int("MyMoney"), p1.coinsN, p2.coinsN });
	}
}

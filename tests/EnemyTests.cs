// Enemies (J10), air-drop crates and powers (J11), the rent car (J20), and the rules they rest on.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	static GameGod God => GameGod.instance;
	static Player P1 => God.player1;
	const string Kills = "com.galledex.spacechicks.boogieman_numberOf";	// the achievement that counts kills

	// A saved run resumed from the main menu, at a depth where the code keeps every enemy: "Section 3".
	static Run Resume(int sections, params string[] more)
	{
		Run run = new Run(new[] { "hasSave", "1", "saveMode", "1", "SP_Section", sections.ToString(), "SP_specificSection", "3",
			"SP_player1Hearts", "3", "tutorial", "1" }.Concat(more).ToArray());
		run.Do("wait 9");
		return run;
	}

	// Player 1 put just above planet i of the section, at angle degrees (0 = top, counter-clockwise).
	static void Put(Run run, int planet, float angle)
	{
		P1.StartCoroutine(P1.OverridePosition(Enemies.OnPlanet(God.section.myPlanetoids[planet].transform, 0.5f, angle, 0.15f, out _)));
		run.Do("wait 0.1");
	}

	static void WaitFor(Run run, Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += 0.1f) run.Do("wait 0.1");
	}

	// The crate lands on player 1; its trigger opens the box.
	static void DropCrate(Run run)
	{
		God.parachute.myGameObject.SetActiveRecursively(true);
		God.parachute.myGameObject.transform.position = P1.myTransform.position;
		run.Do("wait 1.5");
	}

	// Player 1 drives a car (the box's or a rented one) into the pirate from behind: it dies.
	static SpacePirate RunOverThePirate(Run run)
	{
		SpacePirate pirate = God.section.pirates[0];
		Vector3 d = pirate.transform.position - God.section.myPlanetoids[3].transform.position;
		P1.StartCoroutine(P1.ActivatePower(5));
		Put(run, 3, Mathf.Atan2(-d.x, d.y) * Mathf.Rad2Deg - 60);
		WaitFor(run, () => !pirate.gameObject.activeSelf, 8);
		return pirate;
	}

	[Fact]
	public void J10_TheEnemiesOfASectionHurtThePlayerAndACarKillsThemWithTheKillReportedAndTheTrialsBonus()
	{
		using Run run = Resume(8);
		Section s = God.section;
		Assert.Equal("Run,Section 3", run.Scenes);
		Assert.True(s.pirates[0] && s.bazookas[0] && s.bombships[0]);
		Assert.True(UnityEngine.Object.FindObjectOfType<Slimey>() && UnityEngine.Object.FindObjectOfType<Walker>() && UnityEngine.Object.FindObjectOfType<Gaizer>());
		Put(run, 4, 20);	// left of the bazooka
		WaitFor(run, () => P1.heartsN < 3, 10);
		Assert.Equal(2, P1.heartsN);
		Assert.Contains("Hearts1: 2", run.Do("show"));

		// The blood-money trial is on: a kill pays coins and shows the tip.
		God.tutorialBloodMoney = true;
		int kills = run.Int(Kills), coins = P1.coinsN;
		Assert.False(RunOverThePirate(run).gameObject.activeSelf);
		Assert.True(run.Int(Kills) > kills);
		Assert.True(P1.coinsN >= coins + P1.bloodMoneyCoins);
		Assert.True(God.addCoinsTip.gameObject.activeSelf);
	}

	[Fact]
	public void APirateKilledCountsInTheTallyAndPaysOwnedBloodMoney()
	{
		using Run run = Resume(8, "bloodMoney", "1");
		int coins = P1.coinsN;
		Assert.False(RunOverThePirate(run).gameObject.activeSelf);
		Assert.Equal(1, God.BadGuysDead());
		Assert.True(P1.coinsN >= coins + P1.bloodMoneyCoins);
	}

	[Fact]
	public void TheHardSlimeyThatAnEarlySectionRemovesIsNoKill()
	{
		using Run run = Resume(1);
		Assert.Null(UnityEngine.Object.FindObjectOfType<Slimey>());
		Assert.Equal(0, God.BadGuysDead());
		Assert.Equal(0, run.Int(Kills));
	}

	[Fact]
	public void ASlimeyThePlayerRunsIntoBlowsUpAndCountsAsAKill()
	{
		using Run run = Resume(8);
		Slimey slimey = UnityEngine.Object.FindObjectOfType<Slimey>();
		Put(run, 2, 215);	// just before the slimey under planet 2
		WaitFor(run, () => !slimey.gameObject.activeSelf, 3);
		Assert.False(slimey.gameObject.activeSelf);
		Assert.Equal(run.Int(Kills), God.BadGuysDead());
		Assert.True(God.BadGuysDead() > 0);
	}

	[Fact]
	public void AUFORammedByABoughtShipDiesAndCountsInTheKillCounter()
	{
		using Run run = Resume(2, "spaceShip2", "1");
		Assert.EndsWith("(Clone)", God.ship.name);
		int kills = run.Int(Kills);
		P1.StartCoroutine(P1.OverridePosition(God.ship.myTransform.position));
		run.Do("wait 1");
		Assert.True(P1.spaceshipMode);
		WaitFor(run, () => God.killCounter.myKills > 0, 12);
		Assert.Equal(1, God.killCounter.myKills);
		Assert.Equal(kills + 1, run.Int(Kills));
	}

	[Fact]
	public void J11_ACrateOpensTheBoxAndClosingItGivesTheMagnetWhichPullsACoin()
	{
		using Run run = Resume(1, "doubleJump", "1", "doubleJump_Flag", "1");
		DropCrate(run);
		Assert.True(GameGod.gamePaused && God.kjbx.gameObject.activeSelf);
		run.Do("tap btClose_kjbx", "wait 1");
		Assert.False(GameGod.gamePaused || God.kjbx.gameObject.activeSelf);
		Assert.Equal(1, P1.currentPower);
		int coins = P1.coinsN;
		GameObject coin = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Coin"), P1.myTransform.position + new Vector3(0, 0.7f, 0), Quaternion.identity);
		WaitFor(run, () => P1.coinsN > coins, 3);
		Assert.Equal(coins + 1, P1.coinsN);
		// The skill slots show the bought upgrades: the first slot's mask is off.
		God.UpdateSkillSlot();
		Assert.False(God.sSlot.ssMask[0].activeSelf);
		Assert.True(God.sSlot.ssMask[1].activeSelf);
	}

	[Fact]
	public void AnOwnedAirDropParadiseOpensTheBoxAtOnceAndGivesThePowerItNames()
	{
		using Run run = Resume(1, "HasBuyKJBX", "1");
		DropCrate(run);
		Assert.True(God.kjbxSure.activeSelf);
		Assert.InRange(P1.currentPower, 2, 6);
		Assert.Equal("恭喜获得" + P1.GetPowerNameFromIndex(P1.currentPower - 1), God.kjbxSureText.text);
		run.Do("tap SureYes", "wait 1");
		Assert.False(GameGod.gamePaused || God.kjbxSure.activeSelf);
	}

	[Fact]
	public void ThePowersAct()
	{
		using Run run = Resume(8);
		Put(run, 0, 0);
		P1.StartCoroutine(P1.ActivatePower(1));	// the hammer swings solid on the kill layer
		bool solid = false;
		for (int i = 0; i < 10; i++) { run.Do("wait 0.1"); solid |= !P1.hammer.myCollider.isTrigger; }
		Assert.True(solid);
		P1.StartCoroutine(P1.ActivatePower(2));	// the cologne makes the chicks follow
		Assert.True(God.spaceChicks.All(c => c.attract && c.p1 == P1.myTransform));
		P1.StartCoroutine(P1.ActivatePower(3));	// the blade follows on its rope
		run.Do("wait 2");
		Assert.True(P1.blade.myRope.line.enabled);
		Assert.InRange((P1.blade.transform.position - P1.myTransform.position).magnitude, 0, 1.5f);
		P1.StartCoroutine(P1.ActivatePower(4));	// a jump leaves a mine
		run.Do("wait 0.5", "touch 240 320", "release", "wait 0.3");
		Assert.True(P1.mines[0].placed);
		P1.StartCoroutine(P1.ActivatePower(5));	// in the car nothing hurts
		P1.Hurt(P1.myTransform.position + Vector3.up);
		Assert.Equal(3, P1.heartsN);
		P1.StartCoroutine(P1.ActivatePower(6));	// the hook is out
		Assert.True(P1.hook.gameObject.activeSelf && !P1.hook.myRigidBody.isKinematic && !P1.car.activeSelf);
	}

	[Fact]
	public void AHurtPlayerTwoIsHiddenFromTheBombShipsNotPlayerOne()
	{
		using Run run = new Run("hasSave", "1", "saveMode", "2", "multiplayer", "1", "MP_Section", "8", "MP_specificSection", "3",
			"MP_player1Hearts", "3", "MP_player2Hearts", "3", "tutorial", "1");
		run.Do("wait 9");
		Player p2 = God.player2;
		p2.Hurt(p2.myTransform.position + Vector3.up);
		BombShip ship = God.section.bombships[0];
		Assert.True(ship.p2Stealth);
		Assert.False(ship.p1Stealth);
	}

	[Fact]
	public void J20_TheRentCarButtonUsesAnOwnedCarAndWithNoneLeftOpensTheBuyTile()
	{
		using Run run = Resume(1, "rcCounts", "1");
		run.Do("tap RentCar", "wait 1");
		Assert.True(P1.isPlayer1UseCar());
		Assert.Equal(0, run.Int("rcCounts"));
		Assert.Contains("RentCarCount: X0", run.Do("show"));
		run.Do("wait 15");
		Assert.False(P1.isPlayer1UseCar());
		run.Do("tap RentCar", "wait 1.5");
		Assert.False(P1.isPlayer1UseCar());
		Assert.True(GameObject.Find("ConfirmBuyDlg") != null);
	}

	[Fact]
	public void ACarIsSpentOnlyWhenOneStartsAndTheGuidesCarIsFree()
	{
		using Run run = Resume(1, "rcCounts", "2");
		Assert.True(P1.useRentCar());
		Assert.False(P1.useRentCar());
		Assert.Equal(1, run.Int("rcCounts"));
		P1.EndPower();
		P1.forceGuide = true;
		Assert.True(P1.useRentCar());
		Assert.Equal(1, run.Int("rcCounts"));
	}
}

/*
 * Tests of a run: moving between planets, chicks and rescue ships, the ship and coin section, the
 * tutorial, gravity, and saved sections. Play starts a fresh run from the logo screen. Planet
 * finds which section planet the player is nearest to and the player's angle on it. Hop waits for
 * player 1 to reach a launch arc before tapping, so each jump lands on the next planet. Tests that
 * need a later section instead seed hasSave keys and let the boot resume there.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	// From the main menu's logo screen: the mode, then the mission screen, then the run (scene 2).
	static Run Play(string mode, params string[] saved)
	{
		Run run = new Run(saved);
		run.Do("wait 2", "touch 480 320", "release", "wait 1", "tap " + mode, "wait 5");
		return run;
	}

	static GameGod God => GameGod.instance;
	static Player P1 => God.player1;

	// The section planet nearest to the player, and the player's angle on it (degrees, 0 = right).
	static int Planet(Player p, out float angle)
	{
		GravityField[] ps = God.section.myPlanetoids;
		// Picks the nearest planet by squared distance; First throws if the section has no
		// planets.
		int i = Enumerable.Range(0, ps.Length).OrderBy(k => (ps[k].transform.position - p.myTransform.position).sqrMagnitude).First();
		Vector3 d = p.myTransform.position - ps[i].transform.position;
		angle = Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;
		return i;
	}

	// Typed hops: a tap while player 1 runs over the upper right of its planet takes it to the next one.
	static void Hop(Run run, int times, string after = "wait 1.5")
	{
		for (int k = 0; k < times; k++)
		{
			float a = 0;
			// Polls in 0.03 s steps, at most 300 of them (about 9 s), until player 1 is on a
			// planet at an angle in (50, 70]. Planet never returns below 0, so that check is there
			// only to set a. If the arc is never reached, the tap still happens.
			for (int i = 0; i < 300 && !(P1.touchingPlanet && Planet(P1, out a) >= 0 && a > 50 && a <= 70); i++) run.Do("wait 0.03");
			// x 240 is on the left half of the screen, player 1's side; x 720 jumps player 2.
			run.Do("touch 240 320", "release", after);
		}
	}

	[Fact]
	public void J6_ARunStartsOnAPlanetWhereThePlayerRunsJumpsAndPicksUpCoinsAndHearts()
	{
		using Run run = Play("1player", "tutorial", "1");
		string shown = run.Do("wait 2", "show");
		Assert.Equal("Run", run.Scenes);
		// One chick waits for help, and player 1 starts on planet 0 with 4 hearts and no coins.
		// One hop lands on planet 1, and three coins are picked up on the way.
		Assert.Equal(1, God.spaceChicks.Count(c => c.enabled && c.help));
		Assert.Contains("Hearts1: 4", shown);
		Assert.Contains("Coins1: 0", shown);
		Assert.Equal(0, Planet(P1, out _));
		Hop(run, 1);
		Assert.True(P1.touchingPlanet);
		Assert.Equal(1, Planet(P1, out _));
		Assert.Contains("Coins1: 3", run.Do("wait 3", "show"));
		run.Do("tap Pause1");
		Assert.True(GameGod.gamePaused);
	}

	[Fact]
	public void J6_TwoPlayersStartAndEachJumpsOnItsHalfOfTheScreen()
	{
		using Run run = Play("2players", "tutorial", "1");
		Player p2 = God.player2;
		Assert.True(p2.gameObject.activeInHierarchy && p2.touchingPlanet && P1.touchingPlanet);
		// A touch on the right half lifts only player 2.
		run.Do("touch 720 320", "release", "wait 0.2");
		Assert.False(p2.touchingPlanet);
		Assert.True(P1.touchingPlanet);
	}

	[Fact]
	public void J7_AChickCarriedToTheRescueShipBoardsItAndIsCounted()
	{
		using Run run = Play("1player", "tutorial", "1");
		Hop(run, 1);
		run.Do("wait 1");
		// Once the chick is taken, the arrow aims at the rescue ships.
		Assert.Equal(God.section.planetChick.WhereYouAt(), God.arrowTarget);
		// Carried round the chick's planet, two planets from the ships: the arrow stays on and turns to point at them.
		Quaternion first = God.arrowT.rotation;
		float turned = 0;
		for (int i = 0; i < 20; i++)
		{
			run.Do("wait 0.1");
			// A y below 50 means the arrow is on screen. Its up axis must stay within 1° of the
			// direction to the target as the player circles the planet.
			Assert.True(God.arrowT.position.y < 50 && Vector3.Angle(God.arrowT.up, God.arrowTarget - P1.myTransform.position) < 1);
			turned = Mathf.Max(turned, Quaternion.Angle(first, God.arrowT.rotation));
		}
		Assert.True(turned > 10);
		Hop(run, 2);
		string shown = run.Do("wait 3", "show");
		Assert.Contains("Chicks1: 1", shown);
		// After the chick boards, the arrow moves up off screen (y above 50) and objective 2
		// counts one.
		Assert.True(God.arrowT.position.y > 50);
		Assert.Equal(1, run.Int("currentMission_Obj2_numberOf"));
	}

	[Fact]
	public void J8_TheShipFliesTheCoinSectionToTheNextSectionWhereTheRunIsSavedAndThenResumes()
	{
		using Run run = Play("1player", "tutorial", "1");
		// Five hops reach the ship. After 4 s the coin section is loaded, and 10 s later the next
		// section, where the run is saved as section 1 along with the coins at that moment.
		Hop(run, 5);
		Assert.True(P1.spaceshipMode);
		run.Do("wait 4");
		Assert.Contains("CoinSection", run.Scenes);
		run.Do("wait 10");
		Assert.Equal(1, run.Int("hasSave"));
		Assert.Equal(1, run.Int("SP_Section"));
		Assert.True(P1.coinsN >= 10);
		Assert.Equal(P1.coinsN, run.Int("SP_player1Coins"));
		string section = "Section " + run.Int("SP_specificSection");
		Assert.EndsWith(section, run.Scenes);
		// Restart resumes in the same section scene, counted as section 1, with the saved coins.
		run.Restart();
		run.Do("wait 8");
		Assert.Equal("Run," + section, run.Scenes);
		Assert.Equal(1, God.numberOfSections);
		Assert.Equal(run.Int("SP_player1Coins"), P1.coinsN);
	}

	[Fact]
	public void J9_AFirstRunPlaysTheTutorialAndMarksItDoneAtTheNextSection()
	{
		using Run run = Play("1player");
		Assert.Equal("Run,Tutorial", run.Scenes);
		Vector3 ship = GameObject.Find("SpaceShip").transform.position;
		P1.StartCoroutine(P1.OverridePosition(ship));
		run.Do("wait 4");
		Assert.Equal(0, run.Int("tutorial"));
		run.Do("wait 10");
		Assert.Equal(1, run.Int("tutorial"));
		Assert.Matches("Section [0-9]+$", run.Scenes);
	}

	[Fact]
	public void APlayerOutOfThePlanetsPullLeftOfTheSectionIsPutBackAboveTheFirstPlanet()
	{
		using Run run = Play("1player", "tutorial", "1");
		// The player is placed 2.5 left of and 1 above the first planet and pushed further left,
		// yet must still end on planet 0.
		P1.StartCoroutine(P1.OverridePosition(God.section.firstPlanet.position + new Vector3(-2.5f, 1, 0)));
		run.Do("wait 0.1");
		P1.myRigidbody.velocity = new Vector3(-1.5f, 0, 0);
		run.Do("wait 4");
		Assert.True(P1.touchingPlanet);
		Assert.Equal(0, Planet(P1, out _));
	}

	[Fact]
	public void ABodyInTheAirFallsOntoThePlanetBelowPulledByItsMass()
	{
		using Run run = Play("1player", "tutorial", "1");
		GravityField planet = God.section.myPlanetoids[3];
		Vector3 above = planet.transform.position + new Vector3(0.3f, 1.3f, 0);
		Vector3 pull = God.section.PhysicsHereObj(above);
		Assert.True(Vector3.Angle(pull, planet.transform.position - above) < 1);
		// At offset (0.3, 1.3) the distance is √1.78 ≈ 1.334 and the pull ≈ 0.750. So the
		// magnitude goes as 1 / distance, not its square, and doubling myMass doubles it.
		Assert.Equal(1 / Mathf.Sqrt(0.3f * 0.3f + 1.3f * 1.3f), pull.magnitude, 3);
		planet.myMass *= 2;
		Assert.Equal(2 * pull.magnitude, God.section.PhysicsHereObj(above).magnitude, 3);
		// Mass is restored before the player is dropped, so the fall uses the normal pull.
		planet.myMass /= 2;
		P1.StartCoroutine(P1.OverridePosition(above));
		run.Do("wait 2");
		Assert.True(P1.touchingPlanet);
		Assert.Equal(3, Planet(P1, out _));
	}

	[Fact]
	public void AJumpsExtraPullGoesToThePlanetItAimsAt()
	{
		using Run run = Play("1player", "tutorial", "1");
		Hop(run, 1, "wait 0.1");
		Vector3 at = P1.myTransform.position;
		Vector3 extra = God.PhysicsHere(at, 1, false) - God.PhysicsHere(at, 1, true);	// the pull that a held jump goes without
		Vector3 toNext = God.section.myPlanetoids[1].transform.position - at;
		// Only the planar direction counts, so z is flattened before the angle is taken.
		toNext.z = 0;
		Assert.True(Vector3.Angle(extra, toNext) < 1);
	}

	[Fact]
	public void ASavedRunsSpaceTintEasesInOnTheBaseColourWithoutPilingUp()
	{
		using Run run = new Run("hasSave", "1", "saveMode", "1", "SP_Section", "3", "SP_specificSection", "3", "SP_player1Hearts", "3", "tutorial", "1", "SP_worldColor", "8");
		run.Do("wait 6");
		Assert.InRange(God.nebulaParallaxRenderer.material.color.r, 1.2f, 1.8f);	// white plus up to 0.8 of red
	}

	// Player 1 put on the planet under the chick, 30 degrees behind it (the player runs clockwise), for 1 s
	// (short of the slimey under planet 2); its angle past the chick.
	static float RunUpTo(Run run, SpaceChick chick)
	{
		Transform planet = God.section.myPlanetoids.Select(g => g.transform).OrderBy(t => (t.position - chick.transform.position).sqrMagnitude).First();
		Vector3 d = chick.transform.position - planet.position;
		float at = Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;
		// Places the player 30° counterclockwise of the chick, at the chick's distance plus 0.1,
		// so running clockwise brings it to the chick.
		P1.StartCoroutine(P1.OverridePosition(planet.position + Quaternion.Euler(0, 0, at + 30) * Vector3.right * (d.magnitude + 0.1f)));
		run.Do("wait 1");
		d = P1.myTransform.position - planet.position;
		// Wraps at − player angle into [−180, 180); a positive result means the player is past the
		// chick clockwise. C#'s % keeps the sign, hence the +540. For example, at −170 with the
		// player at 170 gives −340 % 360 = −340, +540 = 200, % 360 = 200, −180 = 20.
		return ((at - Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg) % 360 + 540) % 360 - 180;
	}

	[Fact]
	public void APlayerCarryingAChickRunsPastOneItCannotTake()
	{
		using Run run = new Run("hasSave", "1", "saveMode", "1", "SP_Section", "6", "SP_specificSection", "4", "SP_player1Hearts", "3", "tutorial", "1");
		run.Do("wait 9");
		SpaceChick[] waiting = God.spaceChicks.Where(c => c.enabled && c.help).OrderBy(c => c.transform.position.x).ToArray();	// planets 1, 2 and 4
		RunUpTo(run, waiting[0]);
		Assert.False(waiting[0].collider.enabled);	// carried
		// With a chick already in hand, the player runs more than 20° past the next one, which
		// keeps its collider on.
		Assert.True(RunUpTo(run, waiting[1]) > 20);
		Assert.True(P1.touchingPlanet && waiting[1].collider.enabled);
	}

	[Fact]
	public void LaterSectionsPlaceMoreChicksAndKeepAsManyRescueShips()
	{
		using Run run = new Run("hasSave", "1", "saveMode", "1", "SP_Section", "6", "SP_specificSection", "4", "SP_player1Hearts", "3", "tutorial", "1");
		run.Do("wait 9");
		Assert.Equal("Run,Section 4", run.Scenes);
		// Section 4 holds three waiting chicks and all three ships, and resuming clears hasSave.
		Assert.Equal(3, God.spaceChicks.Count(c => c.enabled));
		PlanetChick ships = God.section.planetChick;
		Assert.True(ships.ship1 && ships.ship2 && ships.ship3);
		Assert.Equal(0, run.Int("hasSave"));
	}

	[Fact]
	public void ATwoPlayerRunIsSavedUnderTheMPKeysAndResumedFromThem()
	{
		using Run run = new Run("hasSave", "1", "saveMode", "2", "multiplayer", "1", "MP_Section", "2", "MP_specificSection", "7",
			"MP_player1Coins", "40", "MP_player2Coins", "12", "MP_player1Hearts", "3", "MP_player2Hearts", "2", "tutorial", "1");
		run.Do("wait 9");
		Assert.Equal("Run,Section 7", run.Scenes);
		Assert.Equal(new[] { 40, 12 }, new[] { P1.coinsN, God.player2.coinsN });
		God.player2.coinsN = 15;
		// SaveProgress writes under the MP keys with saveMode 2. The section stays 2, and player
		// 2's coins are the changed 15.
		God.SaveProgress();
		Assert.Equal(new[] { 1, 2, 15, 2 }, new[] { run.Int("hasSave"), run.Int("saveMode"), run.Int("MP_player2Coins"), run.Int("MP_Section") });
	}
}

// The additive run scenes: one plain planet layout serves every "Section N", the "Tutorial" and the
// section already in scene 2; one plain flight serves every "CoinSection N". The world plane is
// z = WorldZ (where SpaceShip and Coin pin themselves); sections lie inside the chicks' x range
// (-50..-11) and begin at SectionStartX, where GameGod puts the camera after each coin section.
using System;
using UnityEngine;
using static Kit;

public static partial class Scenes
{
	public const float WorldZ = 3.1586f, SectionStartX = -41;
	// Planets, left to right: the start, two chicks', the rescue ships' grass, a chick's, the escape ship's.
	// The first chick is carried two planets to the ships, farther than GameGod's arrow needs (1.2 in x).
	static readonly Vector2[] PlanetSpots = { new Vector2(-40, 0), new Vector2(-38.6f, 0.15f), new Vector2(-37.2f, -0.1f), new Vector2(-35.8f, 0.1f), new Vector2(-34.4f, -0.1f), new Vector2(-33, 0) };
	const int GrassPlanet = 3, ShipPlanet = 5;
	static readonly int[] ChickPlanets = { 1, 2, 4 };

	/// <summary>The builder of an additive run scene, or null for a name the run does not load.</summary>
	public static Action SectionScene(string name)
	{
		if (name == "Tutorial") return () => PlanetSection(true);
		string[] w = name.Split(' ');
		if (w.Length != 2 || !int.TryParse(w[1], out _)) return null;
		if (w[0] == "Section") return () => PlanetSection(false);
		if (w[0] == "CoinSection") return CoinSectionLayout;
		return null;
	}

	/// <summary>A planet section: planets with mass, three chick markers, the rescue ships on the grass
	/// planet, three hearts, coins, the escape ship on the last planet, one of each enemy (Enemies.cs).</summary>
	public static Section PlanetSection(bool tutorial)
	{
		GameObject root = Obj(tutorial ? "Tutorial" : "Section");
		Section s = root.Add<Section>();
		s.myPlanetoids = new GravityField[PlanetSpots.Length];
		s.myXs = new float[PlanetSpots.Length];
		for (int i = 0; i < PlanetSpots.Length; i++)
		{
			s.myPlanetoids[i] = Planet("Planet" + i, root.transform, PlanetSpots[i]);
			s.myXs[i] = PlanetSpots[i].x;
		}
		Enemies.Section(s);
		WrongPlanet(root.transform);

		foreach (int p in ChickPlanets)
		{
			GameObject e = Obj("SpaceChickEntity", root.transform, PlanetSpots[p].x, PlanetSpots[p].y + 0.9f, WorldZ);
			SpaceChickEntity entity = e.Add<SpaceChickEntity>();
			entity.myTransform = e.transform;
			entity.myGO = e;
		}

		// The rescue ships sit on the grass planet, ship2 on top (the arrow's target), ship1 and ship3
		// beside it; the tutorial's one chick has ship2 alone (PlanetChick keeps all ships there).
		GameObject pc = Obj("PlanetChick", root.transform);
		s.planetChick = pc.Add<PlanetChick>();
		s.planetChick.tutorialPlanet = tutorial;
		s.planetChick.ship2 = ChickShip("ship2", pc.transform, PlanetSpots[GrassPlanet], 90);
		if (!tutorial)
		{
			s.planetChick.ship1 = ChickShip("ship1", pc.transform, PlanetSpots[GrassPlanet], 140);
			s.planetChick.ship3 = ChickShip("ship3", pc.transform, PlanetSpots[GrassPlanet], 40);
		}

		// Hearts: [0] beside the start planet (on the running path), [1] and [2] over gaps further on;
		// coins under the second planet, on the running path round it.
		s.hearts = new[] { Heart(root.transform, PlanetSpots[0].x + 0.75f, 0), Heart(root.transform, -37.9f, 0.9f), Heart(root.transform, -35.1f, 0.9f) };
		for (int i = 0; i < 3; i++) SectionCoin(root.transform, PlanetSpots[1].x - 0.35f + i * 0.35f, PlanetSpots[1].y - 0.72f + Math.Abs(i - 1) * 0.12f);

		Vector2 top = PlanetSpots[ShipPlanet] + new Vector2(0, 0.68f);
		EscapeShip(root.transform, "spaceship1").transform.position = new Vector3(top.x, top.y, WorldZ);
		return s;
	}

	/// <summary>A hidden "wrong planet" zone beyond the first planet's left: a player who jumps off the
	/// section's start enters it and is put back above the first planet (WrongPlanetTrigger).</summary>
	static void WrongPlanet(Transform parent)
	{
		GameObject g = Obj("wrongPlanet", parent, PlanetSpots[0].x - 4.5f, 0, WorldZ);
		BoxCollider zone = g.Add<BoxCollider>();
		zone.isTrigger = true;
		zone.size = new Vector3(1, 40, 10);
		WrongPlanetTrigger w = g.Add<WrongPlanetTrigger>();
		w.re = Obj("respawn", parent, PlanetSpots[0].x, PlanetSpots[0].y + 1, WorldZ).transform;
		w.anim = g;
		Clips(g, Clip("wrongPlanet")).playAutomatically = false;
	}

	static GravityField Planet(string name, Transform parent, Vector2 at)
	{
		GameObject g = Obj(name, parent, at.x, at.y, WorldZ, 18);
		g.Add<SphereCollider>();
		g.Add<MeshRenderer>();
		Body(g, true).mass = 1000;	// kinematic, but a rescue ship leaving makes its planet dynamic
		return g.Add<GravityField>();
	}

	/// <summary>A rigid body off the engine's default gravity (the planets pull instead).</summary>
	static Rigidbody Body(GameObject g, bool kinematic)
	{
		Rigidbody r = g.Add<Rigidbody>();
		r.useGravity = false;
		r.isKinematic = kinematic;
		return r;
	}

	// A rescue ship at angle degrees on the planet's rim; its Start settles it there and makes the planet grass.
	static GameObject ChickShip(string name, Transform parent, Vector2 planet, float angle)
	{
		Vector2 d = new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad));
		GameObject g = Obj(name, parent, planet.x + d.x * 0.62f, planet.y + d.y * 0.62f, WorldZ, 9);
		g.transform.localScale = Vector3.one * 0.3f;
		g.transform.rotation = Quaternion.LookRotation(Vector3.forward, new Vector3(d.x, d.y, 0));
		g.Add<BoxCollider>();
		g.Add<MeshRenderer>();
		SpaceChickShip ship = g.Add<SpaceChickShip>();
		ship.myTransform = g.transform;
		ship.myRigidbody = Body(g, true);
		ship.fakeParent = Obj(name + "Holder", g.transform).transform;
		ship.myParticles = Obj("shipFlame", g.transform).Add<ParticleSystem>();
		ship.otherParticles = Obj("shipDust", g.transform).Add<ParticleSystem>();
		ship.mySound = Sound("chickShip");
		return g;
	}

	static GameObject Heart(Transform parent, float x, float y)
	{
		GameObject g = Obj("Heart", parent, x, y, WorldZ);
		g.transform.localScale = Vector3.one * 0.2f;
		g.Add<SphereCollider>().isTrigger = true;
		g.Add<MeshRenderer>();
		return g;
	}

	static void SectionCoin(Transform parent, float x, float y)
	{
		GameObject g = Obj("Coin", parent, x, y, WorldZ, 21);
		g.transform.localScale = Vector3.one * 0.15f;
		g.Add<SphereCollider>();
		g.Add<MeshRenderer>();
		Body(g, false);
		Coin c = g.Add<Coin>();
		c.myAnimation = Obj("coinArt", g.transform);
		Clips(c.myAnimation, Clip("coin"), Clip("rock"));
	}

	/// <summary>The escape ship: a trigger that the player boards, its clip named after the model.</summary>
	static SpaceShip EscapeShip(Transform parent, string model)
	{
		GameObject g = Obj("SpaceShip", parent, 0, 0, WorldZ);
		g.transform.localScale = Vector3.one * 0.3f;
		BoxCollider box = g.Add<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(1, 1, 3);
		Clips(g, Clip(model, 1));
		SpaceShip s = g.Add<SpaceShip>();
		s.myTransform = g.transform;
		s.myGameObject = g;
		s.spaceShipParts = new[] { Art("hull", g.transform), Art("glow", g.transform) };
		s.myParticles = Obj("exhaust", g.transform).Add<ParticleSystem>();
		s.blackMaterial = Mat("black");
		s.tutorialSign = Art("tutorialSign", g.transform, 0, 1.5f);
		s.tutorialSign.enabled = false;
		return s;
	}

	/// <summary>A coin section: ship coins and a heart along the flight at y 0, and SectionEnd beyond
	/// them (a root of its own: the CoinSection root is destroyed while SectionEnd's coroutine runs;
	/// on layer 17, which only the players' triggers reach).</summary>
	static void CoinSectionLayout()
	{
		GameObject root = Obj("CoinSection");
		root.Add<CoinSection>();
		for (float x = -29; x <= -20; x += 0.6f)
		{
			GameObject c = Obj("ShipCoin", root.transform, x, 0, WorldZ, 13);
			c.transform.localScale = Vector3.one * 0.15f;
			c.Add<SphereCollider>().isTrigger = true;
			c.Add<MeshRenderer>();
			c.Add<ShipCoin>();
		}
		Heart(root.transform, -24.7f, 0.3f);
		GameObject end = Obj("SectionEnd", null, -18, 0, WorldZ, 17);
		BoxCollider box = end.Add<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(0.5f, 20, 10);
		end.Add<SectionEnd>();
	}
}

// The dangers and helpers of a run, built as the code there needs them: enemies (SpacePirate, Bazooka
// with its Laser and Missile, Walker, BombShip, EnemyUFO, Slimey, Gaizer), the players' power objects and
// the Resources prefabs that the code loads. Enemy bodies are on layer 25 (they hurt a player that touches
// them); powers kill on layer 26.
using UnityEngine;
using static Kit;

public static class Enemies
{
	public const float Z = 3.158607f;	// the plane the enemies cast their rays in
	public const int Hurts = 25, Kills = 26, Planet = 18, Grass = 10, PlayerLayer = 16;
	const float Size = 0.2f;

	/// <summary>The Resources prefabs that the code loads by name.</summary>
	public static void RegisterPrefabs()
	{
		Engine.AddPrefab("SpacePirate", () => Pirate(null, Vector3.zero, Quaternion.identity).gameObject);
		Engine.AddPrefab("Bazooka", () => Bazooka(null, Vector3.zero, Quaternion.identity).gameObject);
		Engine.AddPrefab("Walker", () => Walker(null, Vector3.zero, Quaternion.identity, true).gameObject);
		Engine.AddPrefab("Coin", () => Coin(null, Vector3.zero).gameObject);
		for (int i = 2; i <= 4; i++) { int n = i; Engine.AddPrefab("Spaceship" + n, () => Ship(null, Vector3.zero, n).gameObject); }
		// Gaizer.Start loads it by component type: the prefab's Gaizer stands for the prefab.
		Engine.AddPrefab("Gaizer", () => Gaizer(null, Vector3.zero, Quaternion.identity));
	}

	/// <summary>A point on a planet's surface (angle 0 = top, counter-clockwise), lifted by h, and the rotation whose up is the surface normal.</summary>
	public static Vector3 OnPlanet(Transform planet, float radius, float angle, float h, out Quaternion rot)
	{
		Vector3 n = Quaternion.Euler(0, 0, angle) * Vector3.up;
		rot = Quaternion.LookRotation(Vector3.forward, n);
		return planet.position + n * (radius + h);
	}

	/// <summary>One of each section enemy, on the lower halves of the planets the running path leaves alone
	/// (the bomb ship, solid, past the escape ship on the last planet, where no run is stopped against it;
	/// the code itself keeps most of them out of the first sections); the Section lists its pirates,
	/// bazookas and bomb ships for the stealth of a blinking player.</summary>
	public static void Section(Section s)
	{
		// Under a group at the depth that the code's replacements (SpacePirate, Walker) give in local z.
		Transform root = Obj("Enemies", s.transform, 0, 0, Z - 0.0147f).transform;
		Transform[] p = System.Array.ConvertAll(s.myPlanetoids, g => g.transform);
		float r = p[0].GetComponent<SphereCollider>().radius * p[0].lossyScale.x;
		Quaternion q;
		// The big pirate and the bullet bazooka: earlier sections swap them for the plain prefabs.
		s.pirates = new[] { Pirate(root, OnPlanet(p[3], r, 180, 0, out q), q, true) };
		s.bazookas = new[] { Bazooka(root, OnPlanet(p[4], r, -30, 0, out q), q, true) };
		s.bombships = new[] { BombShip(root, OnPlanet(p[5], r, -100, 0, out q), q) };
		Slimey(root, OnPlanet(p[2], r, 180, 0, out q), q, true);
		Walker(root, OnPlanet(p[5], r, 180, 0, out q), q);
		Gaizer(root, OnPlanet(p[4], r, -150, 0, out q), q);
		Gaizer(root, OnPlanet(p[4], r, 150, 0, out q), q, true);
	}

	static GameObject Body(string name, Transform parent, Vector3 pos, Quaternion rot, int layer, float size = Size, float radius = 0.5f)
	{
		GameObject g = Obj(name, parent, 0, 0, 0, layer);
		g.transform.position = pos;
		g.transform.rotation = rot;
		g.transform.localScale = Vector3.one * size;
		g.Add<MeshRenderer>();
		Long(g, radius);
		return g;
	}

	// Long along z: the game is flat, and its parts sit at several depths (the bazooka at 2.63).
	static void Long(GameObject g, float radius)
	{
		CapsuleCollider c = g.Add<CapsuleCollider>();
		c.radius = radius;
		c.direction = 2;
		c.height = 40;
	}

	static Rigidbody Rb(GameObject g, bool kinematic = false)
	{
		Rigidbody r = g.Add<Rigidbody>();
		r.useGravity = false;
		r.isKinematic = kinematic;
		return r;
	}

	static ParticleSystem Particles(string name, Transform parent) => Obj(name, parent).Add<ParticleSystem>();

	static Animation Anim(string name, Transform parent, params AnimationClip[] clips) => Clips(Obj(name, parent, 0, 0, 0, parent.gameObject.layer), clips);

	static AnimationClip Loop(string name, float length) { AnimationClip c = Clip(name, length); c.wrapMode = WrapMode.Loop; return c; }

	// ---- enemies ----

	/// <summary>A pirate standing on a planet (pos on the surface, rot's up away from it).</summary>
	public static SpacePirate Pirate(Transform parent, Vector3 pos, Quaternion rot, bool bigGuy = false)
	{
		GameObject g = Body(bigGuy ? "BigPirate" : "SpacePirate", parent, pos + rot * Vector3.up * Size * 0.45f, rot, Hurts);
		Rb(g).constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		SpacePirate p = g.Add<SpacePirate>();
		p.bigGuy = bigGuy;
		p.planetMask = (1 << Planet) | (1 << Grass);
		Animation a = Anim("art", g.transform, Loop("run", 0.6f), Clip("land", 0.3f), Clip("Hurt", 0.5f));
		p.myAnimation = a.gameObject;
		p.myArt = a.transform;
		a.gameObject.Add<MeshRenderer>();
		p.exclamation = Obj("exclamation", g.transform, 0, 1, 0, Hurts);
		p.exclamation.Add<MeshRenderer>();
		Clips(p.exclamation, Clip("exclamation", 0.5f)).playAutomatically = false;
		p.runSmoke = Particles("runSmoke", g.transform);
		return p;
	}

	/// <summary>A Missile (or bomb, or bullet) under parent at local x along it, with its explosion.</summary>
	public static Missile Missile(Transform parent, Vector3 local, bool bomb, bool bullet)
	{
		GameObject g = Obj(bomb ? "bomb" : bullet ? "bullet" : "missile", parent, local.x, local.y, local.z, Hurts);
		g.transform.localScale = Vector3.one * 0.4f;
		g.Add<MeshRenderer>();
		Long(g, 0.5f);
		Missile m = g.Add<Missile>();
		m.myTransform = g.transform;
		m.myRigidbody = Rb(g);
		m.bomb = bomb;
		m.bullet = bullet;
		m.mySound = Sound("missile");
		m.explosion = Obj("explosion", g.transform);
		Clips(m.explosion, Clip("explosion", 0.6f)).playAutomatically = false;
		m.smoke = Particles("smoke", g.transform);
		m.myArt = Anim("art", g.transform, Loop(bomb ? "redbomb" : "missile", 0.5f)).gameObject;
		m.myArt.animation.playAutomatically = false;
		if (bullet) m.myTrail = Obj("trail", g.transform).Add<TrailRenderer>();
		return m;
	}

	static Laser Laser(Transform parent)
	{
		GameObject g = Obj("laser", parent, 0.5f, 0, 0);
		Laser l = g.Add<Laser>();
		l.myTransform = g.transform;
		l.line = g.Add<LineRenderer>();
		l.line.enabled = false;
		return l;
	}

	/// <summary>A bazooka on a planet (or, spaceShipGuy, riding the UFO planet), aiming at players on its left.</summary>
	public static Bazooka Bazooka(Transform parent, Vector3 pos, Quaternion rot, bool bulletGuy = false, Transform ufo = null)
	{
		GameObject g = Body(bulletGuy ? "BulletBazooka" : "Bazooka", parent, pos + rot * Vector3.up * Size * 0.45f, rot, Hurts);
		Bazooka b = g.Add<Bazooka>();
		b.myTransform = g.transform;
		b.bulletGuy = bulletGuy;
		b.myGameObject = Anim("art", g.transform, Loop(bulletGuy ? "idlebullet" : "idle", 1)).gameObject;
		// Head and gun look along -z with their right pointing left, toward the players they wait for.
		Quaternion aim = Quaternion.LookRotation(Vector3.back, rot * Vector3.up);
		b.head = Obj("head", g.transform, 0, 0.3f).transform;
		b.head.rotation = aim;
		b.bazooka = Obj("gun", g.transform, 0, 0.2f).transform;
		b.bazooka.rotation = aim;
		b.myLaser = Laser(b.bazooka);
		b.shotParticles = Particles("shotParticles", b.bazooka);
		b.fakeParent = Obj("fakeParent", g.transform).transform;
		b.laserDot = Art("laserDot", g.transform).transform;
		b.missile = Missile(b.bazooka, new Vector3(1, 0, 0), false, bulletGuy);
		Physics.IgnoreCollision(b.missile.collider, g.collider);
		b.mySound = Sound("bazooka");
		b.playerAndWorld = (1 << PlayerLayer) | (1 << Planet) | (1 << Grass);
		if (ufo != null)
		{
			b.spaceShipGuy = true;
			b.myPlanet = ufo;
			b.myPlanetGO = ufo.gameObject;
		}
		return b;
	}

	/// <summary>A walker (or a worm, minhoca) that walks round its planet while seen.</summary>
	public static Walker Walker(Transform parent, Vector3 pos, Quaternion rot, bool minhoca = false)
	{
		GameObject g = Body(minhoca ? "Worm" : "Walker", parent, pos + rot * Vector3.up * Size * 0.5f, rot, Hurts);
		Walker w = g.Add<Walker>();
		w.minhoca = minhoca;
		w.myAnimation = Anim("art", g.transform, Loop(minhoca ? "Take 001" : "walker", 1)).gameObject;
		return w;
	}

	/// <summary>A bomb-ship turret on a planet: it aims its cannon at a player within 3 units and lobs bombs.</summary>
	public static BombShip BombShip(Transform parent, Vector3 pos, Quaternion rot)
	{
		GameObject g = Body("BombShip", parent, pos + rot * Vector3.up * Size * 0.5f, rot, 0);
		BombShip s = g.Add<BombShip>();
		s.myTransform = g.transform;
		s.myGameObject = Anim("art", g.transform, Clip("bombship", 7.2f)).gameObject;
		s.bazooka = Obj("cannonPivot", g.transform).transform;
		s.cannon = Anim("cannon", s.bazooka, Clip("shoot", 0.3f)).gameObject;
		s.cannon.animation.playAutomatically = false;
		s.shotParticles = Particles("shotParticles", s.bazooka);
		s.missile = Missile(s.bazooka, new Vector3(0, 1.2f, 0), true, false);
		Physics.IgnoreCollision(s.missile.collider, g.collider);
		s.playerAndWorld = (1 << PlayerLayer) | (1 << Planet) | (1 << Grass);
		s.mySound = Sound("bombship");
		return s;
	}

	/// <summary>A slime stuck to a planet; any contact makes it explode ("explode" ends in Die).</summary>
	public static Slimey Slimey(Transform parent, Vector3 pos, Quaternion rot, bool hardMode = false)
	{
		GameObject g = Body("Slimey", parent, pos + rot * Vector3.up * Size * 0.4f, rot, Hurts);
		Slimey s = g.Add<Slimey>();
		s.myTransform = g.transform;
		s.myGameObject = g;
		s.hardMode = hardMode;
		Clips(g, Clip("explode", 0.5f).Event(0.5f, "Die")).playAutomatically = false;
		s.fakeParent = Obj("fakeParent", g.transform).transform;
		return s;
	}

	/// <summary>A geyser on a planet; its local z points away from the planet (rot is a surface rotation).</summary>
	public static Gaizer Gaizer(Transform parent, Vector3 pos, Quaternion rot, bool fire = false)
	{
		GameObject g = Obj(fire ? "FireGaizer" : "Gaizer", parent, 0, 0, 0, fire ? Hurts : 0);
		g.transform.position = pos;
		g.transform.rotation = Quaternion.LookRotation(rot * Vector3.up, Vector3.back);
		g.Add<MeshRenderer>();
		BoxCollider c = g.Add<BoxCollider>();
		c.isTrigger = true;
		c.center = new Vector3(0, 0, 0.5f);
		c.size = new Vector3(0.3f, 0.3f, 1);
		Gaizer z = g.Add<Gaizer>();
		z.myTransform = g.transform;
		z.fireGaizer = fire;
		z.loopTime = 3;
		z.myGameObject = Anim("art", g.transform, Clip("explode", 1.4f)).gameObject;
		z.fakeParent = Obj("fakeParent", g.transform).transform;
		z.gaizerSmoke = Particles("gaizerSmoke", g.transform);
		z.mySound = Sound("gaizer");
		return z;
	}

	/// <summary>A UFO of the coin section, kept off until GameGod sends it; with a bazooka on top when armed.</summary>
	public static EnemyUFO Ufo(string name, Transform parent, bool armed)
	{
		GameObject g = Body(name, parent, new Vector3(0, 0, Z), Quaternion.identity, 0, 0.4f);	// it bumps, its bazooka hurts
		Rb(g).constraints = RigidbodyConstraints.FreezePositionZ;
		EnemyUFO u = g.Add<EnemyUFO>();
		u.myTransform = g.transform;
		u.prefabGameObject = g;
		u.myRenderer = new[] { Art("body", g.transform), Art("dome", g.transform, 0, 0.3f) };
		u.normalMaterial = Mat("ufo");
		u.blackMaterial = Mat("black");
		u.fire = Particles("fire", g.transform);
		u.hasBazooka = armed;
		if (armed) u.myBazooka = Bazooka(g.transform, g.transform.position + Vector3.up * 0.3f, Quaternion.identity, false, g.transform);
		g.Off();
		return u;
	}

	// ---- powers ----

	static Collider PowerCollider(GameObject g, Player p, bool trigger = false)
	{
		SphereCollider c = g.Add<SphereCollider>();
		c.isTrigger = trigger;
		Rb(g, true);
		if (p.myCollider != null) Physics.IgnoreCollision(c, p.myCollider);
		return c;
	}

	/// <summary>The power objects of a player: under it, off until ActivatePower (mines and blade stand apart).</summary>
	public static void Powers(Player p)
	{
		Transform t = p.transform;
		if (p.myCollider == null) p.myCollider = p.collider;

		GameObject magnet = Obj("magnet", t, 0, 0, 0, 0);
		magnet.transform.localScale = Vector3.one * 8;
		PowerCollider(magnet, p, true);
		p.magnet = magnet.Add<Magnet>();
		magnet.Off();

		// The hammer swings in a loop: solid (killing) in the middle of each swing.
		GameObject hammer = Obj("hammer", t, 1, 0.5f, 0, Kills);
		ChickHammer h = hammer.Add<ChickHammer>();
		h.meshFilter = hammer.Add<MeshFilter>();
		h.meshFilter.mesh.uv = new Vector2[4];
		hammer.Add<MeshRenderer>();
		h.myCollider = PowerCollider(hammer, p);
		AnimationClip swing = Loop("hammer", 0.6f).Event(0.2f, "EnableCollider").Event(0.3f, "GetDirty").Event(0.45f, "DisableCollider");
		Clips(hammer, swing);
		p.hammer = h;
		hammer.Off();

		GameObject cologne = Obj("cologne", t);
		cologne.Add<MeshRenderer>().sharedMaterial = Mat("smell");
		p.cologne = cologne.Add<Dehodorant>();
		cologne.Off();

		GameObject car = Obj("car", t, 0, 0, 0, Kills);
		car.transform.localScale = Vector3.one * 1.4f;
		car.Add<MeshRenderer>();
		PowerCollider(car, p);
		p.car = car.Off();

		GameObject hook = Obj("hook", t, 0.5f, 0.5f, 0, 19);
		hook.transform.localScale = Vector3.one * 0.3f;
		hook.Add<MeshRenderer>();
		hook.Add<SphereCollider>();
		Rb(hook, true);
		Hook k = hook.Add<Hook>();
		k.thisPlayer = p;
		Clips(hook, Clip("hook", 0.5f)).playAutomatically = false;
		p.hook = k;
		hook.Off();

		// The blade: a body of its own on a rope, following the player.
		GameObject blade = Obj("blade", null, 0, 0, 0, Kills);
		blade.transform.position = t.position;
		blade.transform.localScale = Vector3.one * 0.15f;
		blade.Add<MeshRenderer>();
		blade.Add<SphereCollider>();
		if (p.myCollider != null) Physics.IgnoreCollision(blade.collider, p.myCollider);
		Rb(blade);
		Blade b = blade.Add<Blade>();
		b.follow = true;
		b.followWho = t;
		b.maxFollowDistance = 0.6f;
		b.minFollowDistance = 0.04f;
		b.canSleep = false;
		b.myArt = Obj("bladeArt", blade.transform).transform;
		b.myRope = Laser(blade.transform);
		p.blade = b;
		blade.Off();

		// Mines wait far away (Unplace sends them back there) until a jump places one.
		p.mines = new Mine[3];
		for (int i = 0; i < p.mines.Length; i++)
		{
			GameObject mine = Obj("mine", null, 0, -100 - i, Z, Kills);
			mine.transform.localScale = Vector3.one * 0.1f;
			mine.Add<SphereCollider>();
			Mine m = mine.Add<Mine>();
			m.explosion = Obj("mineExplosion", null, 0, -100, Z);
			Clips(m.explosion, Clip("Explosion", 0.6f)).playAutomatically = false;
			m.red = Art("red", mine.transform);
			m.yellow = Art("yellow", mine.transform);
			m.red.enabled = m.yellow.enabled = false;
			m.audioSource = Audio(mine);
			p.mines[i] = m;
		}
	}

	// ---- prefabs ----

	/// <summary>A physics coin (layer 21) with its "coin" and "rock" art.</summary>
	public static Coin Coin(Transform parent, Vector3 pos)
	{
		GameObject g = Body("Coin", parent, pos, Quaternion.identity, 21, 0.15f);
		Rb(g);
		Coin c = g.Add<Coin>();
		c.myAnimation = Anim("art", g.transform, Loop("coin", 0.5f), Clip("rock", 0.5f)).gameObject;
		return c;
	}

	/// <summary>A bought escape ship (model n): a trigger that the player boards, art with the "spaceship"+n
	/// clip; models 2 and 3 carry a ram round the pilot on layer 14, the layer that kills an EnemyUFO.</summary>
	public static SpaceShip Ship(Transform parent, Vector3 pos, int n)
	{
		GameObject g = Obj("Spaceship" + n, parent, pos.x, pos.y, pos.z);
		g.transform.localScale = Vector3.one * 0.3f;
		BoxCollider c = g.Add<BoxCollider>();
		c.isTrigger = true;
		c.size = new Vector3(1, 1, 3);
		SpaceShip s = g.Add<SpaceShip>();
		s.myTransform = g.transform;
		s.myGameObject = Anim("art", g.transform, Clip("spaceship" + n, 1)).gameObject;
		s.myParticles = Particles("exhaust", g.transform);
		s.spaceShipParts = new[] { Art("hull", s.myGameObject.transform), Art("glow", s.myGameObject.transform) };
		s.blackMaterial = Mat("black");
		s.tutorialSign = Art("tutorialSign", g.transform, 0, 1.5f);
		s.tutorialSign.enabled = false;
		// (Sized for the engine stand-in, whose reparenting keeps local scale: aboard, the ship is 0.075.)
		if (n < 4) Long(Obj("ram", g.transform, 0, 0, 0, 14), 2);
		return s;
	}
}

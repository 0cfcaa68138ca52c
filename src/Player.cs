/*
 * The player's character (GameGod.player1 and player2). It runs on its own, clockwise, around the
 * planet it stands on and jumps when its part of the screen is touched (the left or right half in
 * a 2-player run, the whole screen otherwise; the pause, rent-car and tip buttons that GameGod
 * hands over are kept clear). Holding the touch makes the jump longer; a touch in the air is the
 * double jump when owned. In the air GameGod.PhysicsHere pulls it toward the section's planets.
 * It picks up coins (layer 21), hearts (objects named "Heart") and chicks (layer 24), carries the
 * chicks (SpaceChick.Hold) and drops them on the rescue ship's grass (layer 10, SpaceChick.Save).
 * Touching the escape ship (SpaceShip) boards it (in a 2-player run both board the one ship): it
 * flies the coin section until LowFuel brings it down on the next section's first planet, where
 * the player leaves it; the last player down calls GameGod.DeactivateSpaceShipMode. Layer 25 hurts; with no hearts left GameGod.KillCam takes
 * over. A power from the air-drop box (ActivatePower, box index 0-5) lasts powerTime seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Player : MonoBehaviour {
	public Transform myTransform;
	public Rigidbody myRigidbody;
	public Collider myCollider;
	public GameObject myAnimation;		// the art, with the clips "run" and "jump"
	public Transform chickHolder;		// carried chicks hang here
	public TextMesh heartsText;
	public TextMesh coinsText;
	public TextMesh chicksText;
	public GameObject tutArrow;
	public Renderer[] myRenderers = new Renderer[0];	// blinked while invulnerable

	public int heartsN = 3;
	public int coinsN;
	public int coinsNfake;		// coins gained this run, never spent: what the missions count
	public int chicksN;
	public int currentPower;	// 0 none, else box index + 1
	public int jumpButton;		// 1 on the frame a touch of this player begins
	public bool dead;
	public Vector3 deathPos;
	public Vector3 deathVel;
	public bool touchingPlanet;
	public bool spaceshipMode;
	public bool inStore;
	public bool tutorialPhysics;
	public bool multiplayer;
	public bool forceGuide;
	public bool lookForControls = true;
	public bool doubleJump;

	// Screen rects in pixels that GameGod writes: pause (left x, bottom y, right x), rent car, tips.
	public Vector3 pausePos;
	public Vector2 ltPos;
	public Vector2 rbPos;
	public Vector2[] tipHitLs = new Vector2[8];
	public Vector2[] tipHitRs = new Vector2[8];

	public GravityField[] myPlanetoids;
	public float[] myXs;
	public float leftMost;
	public float rightMost;

	public float myHeight;		// the body's height; 0 takes lossyScale.y
	public float runSpeed = 0.8f;
	public float carSpeed = 1.4f;
	public float jumpSpeed = 1.8f;
	public float gravityScale = 1.5f;
	public float longJumpTime = 0.5f;
	public float maxSpeed = 3f;
	public float flySpeed = 1.5f;
	public float shipSteer = 3f;
	public float blinkTime = 2f;
	public float powerTime = 15f;
	public int bloodMoneyCoins = 5;

	public Magnet magnet;
	public ChickHammer hammer;
	public Dehodorant cologne;
	public Blade blade;
	public Mine[] mines = new Mine[0];
	public GameObject car;
	public Hook hook;

	private GameGod gamegod;
	private int playerIndex = 1;
	private const int planetMask = (1 << 18) | (1 << 10);
	private Transform myPlanet;
	private bool wantJump;
	private bool held;
	private Vector2 holdPos;
	private float jumpTime;
	private float aimTime = -1;
	private bool usedDoubleJump;
	private bool invulnerable;
	private bool paused;
	private Vector3 pausedVelocity;
	private SpaceChick[] carried = new SpaceChick[2];
	private SpaceShip myShip;
	private bool lowFuel;
	private bool usingCar;
	private float powerEnd;
	private int nextMine;
	private bool menage;
	private bool coinDoubler;
	private bool chicks4life;
	private GameObject thisGO;
	private Vector3 thisVector;
	private Vector3 thisForce;
	private RaycastHit hit;
	private string[] powerNames = {"吸金磁铁", "霸王锤", "名牌香水", "血滴子", "投掷地雷", "太空超酷跑车", "钩子"};

	public virtual void Awake() {
		if(myTransform == null) myTransform = transform;
		if(myRigidbody == null) myRigidbody = rigidbody;
		if(myCollider == null) myCollider = collider;
		if(chickHolder == null) chickHolder = myTransform;
		if(myHeight == 0) myHeight = myTransform.lossyScale.y;
		myRigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		// The powers rest until ActivatePower (a 2-player run switches player 2 on with all its children).
		foreach(GameObject g in new GameObject[] { magnet.gameObject, hammer.gameObject, cologne.gameObject, car, hook.gameObject })
			g.SetActiveRecursively(false);
	}

	public virtual void Start() {
		gamegod = GameGod.instance;
		if(gamegod.player2 == this) playerIndex = 2;
		jumpTime = Time.time;
		SetPurchases();
		UpdateHeartsGUI();
		UpdateCoinsGUI();
		UpdateChicksGUI();
		myAnimation.animation.Play("run");
	}

	// Input is read after every Update, so GameGod.caught (a HUD button hit) is this frame's.
	public virtual void LateUpdate() {
		jumpButton = 0;
		held = false;
		if(paused || dead || inStore || forceGuide || !lookForControls || GameGod.gamePaused || gamegod.caught)
			return;
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			for(int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch(i);
				if(!MyTouch(touch.position)) continue;
				if(touch.phase == TouchPhase.Began) jumpButton = 1;
				if(touch.phase != TouchPhase.Ended) { held = true; holdPos = touch.position; }
			}
		}
		else if(Input.GetMouseButton(0) && MyTouch(Input.mousePosition)) {
			if(Input.GetMouseButtonDown(0)) jumpButton = 1;
			held = true;
			holdPos = Input.mousePosition;
		}
		if(jumpButton != 0) wantJump = true;
	}

	public virtual bool MyTouch(Vector2 p) {
		if(multiplayer && (p.x < Screen.width * 0.5f) != (playerIndex == 1)) return false;
		if(p.x >= pausePos.x && p.x <= pausePos.z && p.y >= pausePos.y) return false;
		if(InRect(p, ltPos, rbPos)) return false;
		for(int i = 0; i < tipHitLs.Length; i++)
			if(InRect(p, tipHitLs[i], tipHitRs[i])) return false;
		return true;
	}

	public virtual bool InRect(Vector2 p, Vector2 a, Vector2 b) {
		return p.x >= Mathf.Min(a.x, b.x) && p.x <= Mathf.Max(a.x, b.x) && p.y >= Mathf.Min(a.y, b.y) && p.y <= Mathf.Max(a.y, b.y);
	}

	public virtual void Update() {
		if(currentPower != 0 && Time.time > powerEnd)
			EndPower();
	}

	public virtual void FixedUpdate() {
		if(paused || dead || inStore)
			myRigidbody.velocity = Vector3.zero;
		else if(spaceshipMode) FlyShip();
		else if(touchingPlanet && myPlanet != null) Run();
		else {
			if(touchingPlanet) {	// its planet went with its section
				touchingPlanet = false;
				jumpTime = Time.time;
			}
			Air();
		}
		wantJump = false;
	}

	// On the ground: a ray toward the planet's centre finds the surface; the body is held on it and
	// runs along it.
	public virtual void Run() {
		thisVector = Subtract2d(myPlanet.position, myTransform.position);
		if(!Physics.Raycast(myTransform.position, thisVector.normalized, out hit, thisVector.magnitude + myHeight, planetMask)) {
			touchingPlanet = false;
			jumpTime = Time.time;
			Air();
			return;
		}
		myPlanet = hit.transform;
		Vector3 n = hit.normal;
		n.z = 0;
		n = n.normalized;
		Vector3 t = new Vector3(n.y, -n.x, 0) * (usingCar ? carSpeed : runSpeed);
		Vector3 p = hit.point + n * (myHeight * 0.5f - 0.005f);
		p.z = myTransform.position.z;
		myTransform.position = p;
		myTransform.rotation = Quaternion.LookRotation(Vector3.forward, n);
		if(wantJump) Jump(n, t, hit.point);
		else myRigidbody.velocity = t;
		gamegod.InformDirection(myRigidbody.velocity.x);
	}

	public virtual void Jump(Vector3 n, Vector3 t, Vector3 point) {
		touchingPlanet = false;
		usedDoubleJump = false;
		jumpTime = Time.time;
		myRigidbody.velocity = n * jumpSpeed + t;
		myAnimation.animation.Play("jump");
		if(currentPower == 5) DropMine(n, point);
		if(gamegod.section != null)
			myRigidbody.velocity += gamegod.PhysicsHere(myTransform.position, t.x, myRigidbody.velocity, myPlanet) * gravityScale * Time.deltaTime;
		gamegod.ReportEvent(888, 4, 0);
	}

	// In the air: the section's pull, halved and without the extra pull to the near planet while
	// the jump is held.
	public virtual void Air() {
		if(wantJump && doubleJump && !usedDoubleJump) {
			usedDoubleJump = true;
			jumpTime = Time.time;
			myRigidbody.velocity = myTransform.TransformDirection(Vector3.up) * jumpSpeed;
			myAnimation.animation.Play("jump");
			gamegod.ReportEvent(888, 4, 0);
		}
		if(gamegod.section == null) return;
		if(aimTime != jumpTime) {	// left the ground without a jump: the section picks the planet ahead
			aimTime = jumpTime;
			gamegod.PhysicsHere(myTransform.position, myRigidbody.velocity.x, myRigidbody.velocity, myPlanet);
		}
		bool longJump = held && Time.time - jumpTime < longJumpTime;
		thisForce = gamegod.PhysicsHere(myTransform.position, myRigidbody.velocity.x, longJump);
		myRigidbody.velocity += thisForce * gravityScale * (longJump ? 0.5f : 1f) * Time.deltaTime;
		if(myRigidbody.velocity.sqrMagnitude > maxSpeed * maxSpeed)
			myRigidbody.velocity = myRigidbody.velocity.normalized * maxSpeed;
		if(thisForce.sqrMagnitude > 0)
			myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(Vector3.forward, -thisForce), 0.2f);
	}

	// In the ship: it flies right, following the held touch's height or easing back to y 0; after
	// LowFuel it slows down and, once the next section is there, comes down on its first planet.
	public virtual void FlyShip() {
		Vector3 v = myRigidbody.velocity;
		if(!gamegod.spaceshipMode)	// the other player is not aboard yet
			v = Vector3.zero;
		else if(lowFuel) {
			if(gamegod.section != null)
				v = Vector3.Lerp(v, Subtract2d(gamegod.section.firstPlanet.position, myTransform.position).normalized * flySpeed * 0.5f, 0.05f);
			else v *= 0.98f;
		}
		else {
			float target = 0;
			float rate = (myShip != null) ? myShip.handlingg * 50 : 1.25f;
			if(held) {
				target = gamegod.cameraOptions.ScreenToWorldPoint(new Vector3(holdPos.x, holdPos.y, 0)).y;
				rate = shipSteer;
			}
			v = new Vector3(flySpeed, (target - myTransform.position.y) * rate, 0);
		}
		myRigidbody.velocity = v;
	}

	public virtual void OnCollisionEnter(Collision c) {
		thisGO = c.gameObject;
		if(dead) return;
		if(thisGO.layer == 18 || thisGO.layer == 10) {
			if(!touchingPlanet) Land(thisGO.transform);
		}
		else if(thisGO.layer == 21) CoinPicked();
		else Touched(thisGO);
	}

	// Still touching a planet after a knock or a fall: it lands once the jump is 0.1 s old.
	public virtual void OnCollisionStay(Collision c) {
		thisGO = c.gameObject;
		if(!touchingPlanet && !dead && Time.time - jumpTime > 0.1f && (thisGO.layer == 18 || thisGO.layer == 10))
			Land(thisGO.transform);
	}

	public virtual void OnTriggerEnter(Collider c) {
		if(!dead) Touched(c.gameObject);
	}

	public virtual void Touched(GameObject g) {
		if(g.layer == 25) Hurt(g.transform.position);
		else if(g.name == "Heart" && g.active) {	// a heart touches the body and its trigger at once
			g.active = false;
			heartsN++;
			UpdateHeartsGUI();
		}
		else if(g.layer == 24) TakeChick((SpaceChick)g.GetComponent(typeof(SpaceChick)));	// through the trigger child
		else if(!spaceshipMode && !inStore) {
			SpaceShip s = (SpaceShip)g.GetComponent(typeof(SpaceShip));
			if(s != null) Board(s);
		}
	}

	public virtual void Land(Transform planet) {
		bool fromShip = spaceshipMode;
		if(fromShip) {
			if(!lowFuel) return;
			LeaveShip();
		}
		float airTime = Time.time - jumpTime;
		if(airTime >= 1) gamegod.ReportEvent(7, (int)airTime, 0);
		myPlanet = planet;
		touchingPlanet = true;
		usedDoubleJump = false;
		myAnimation.animation.Play("run");
		if(planet.gameObject.layer == 10)
			for(int i = 0; i < 2; i++)
				if(carried[i] != null) { carried[i].Save(myTransform.position); carried[i] = null; }
		if(fromShip && !(multiplayer && (playerIndex == 1 ? gamegod.player2 : gamegod.player1).spaceshipMode))
			gamegod.DeactivateSpaceShipMode();	// once, by the last player down: it saves and counts the ship
	}

	// Two chicks at once with "menage", the second on the other arm.
	public virtual void TakeChick(SpaceChick chick) {
		if(chick == null || spaceshipMode || inStore) return;
		int slot = (carried[0] == null) ? 0 : 1;
		if(carried[slot] != null || (slot == 1 && !menage)) return;
		if(chick.Hold(chickHolder, myTransform.rotation, playerIndex, slot == 0 ? 1f : -1f))
			carried[slot] = chick;
	}

	public virtual void DropChicks() {
		for(int i = 0; i < 2; i++)
			if(carried[i] != null) { carried[i].Hurt(myTransform.position); carried[i] = null; }
	}

	public virtual void Hurt(Vector3 from) {
		if(invulnerable || usingCar || inStore || dead) return;
		heartsN--;
		UpdateHeartsGUI();
		DropChicks();
		if(heartsN <= 0) {
			Die();
			return;
		}
		if(!spaceshipMode) {
			touchingPlanet = false;
			jumpTime = Time.time;
			myRigidbody.velocity = Subtract2d(myTransform.position, from).normalized * jumpSpeed;
		}
		StartCoroutine(Blink());
	}

	public virtual void Die() {
		dead = true;
		heartsN = 0;
		deathPos = myTransform.position;
		deathVel = myRigidbody.velocity;
		myRigidbody.velocity = Vector3.zero;
		myCollider.enabled = false;
		EndPower();
		if(spaceshipMode) {
			if(myShip != null) myShip.BlowUp();
			gamegod.ReportEvent(888, 3, 0);
		}
		gamegod.StartCoroutine(gamegod.KillCam());
	}

	// After a hit or a continue: invulnerable and unseen by the enemies for blinkTime.
	public virtual IEnumerator Blink() {
		invulnerable = true;
		Stealth(true);
		float t = Time.time;
		bool on = true;
		while(Time.time - t < blinkTime) {
			on = !on;
			for(int i = 0; i < myRenderers.Length; i++) myRenderers[i].enabled = on;
			yield return new WaitForSeconds(0.1f);
		}
		for(int i = 0; i < myRenderers.Length; i++) myRenderers[i].enabled = true;
		Stealth(false);
		invulnerable = false;
	}

	public virtual void Stealth(bool on) {
		if(gamegod.section == null) return;
		if(playerIndex == 1) gamegod.Stealthp1(on);
		else gamegod.Stealthp2(on);
	}

	// The first player aboard takes the ship; the other only flies along.
	public virtual void Board(SpaceShip s) {
		if(dead) return;
		spaceshipMode = true;
		lowFuel = false;
		touchingPlanet = false;
		DropChicks();
		EndPower();
		if(!s.taken) {
			s.taken = true;
			myShip = s;	// its trigger stays on: the other player boards it too
			myTransform.rotation = Quaternion.identity;
			s.myTransform.parent = myTransform;
			s.myTransform.localPosition = Vector3.zero;
			s.Fly();
		}
		gamegod.ActivateSpaceShipMode();
	}

	// The landed ship stays behind as a wreck in the new section; Land then tells GameGod.
	public virtual void LeaveShip() {
		spaceshipMode = false;
		lowFuel = false;
		if(myShip != null) {
			myShip.myTransform.parent = (gamegod.section != null) ? gamegod.section.myTransform : null;
			myShip.BlowUp();
			myShip = null;
		}
	}

	public virtual void LowFuel() {
		if(!spaceshipMode) return;
		lowFuel = true;
		if(myShip != null) myShip.LowFuel();
	}

	// After spaceShip3 is bought in a run: the ship being flown, or else the section's, becomes one.
	public virtual void swicthSpaceShip() {
		if(myShip != null) {
			GameObject g = myShip.MySwitchShip(3);
			myShip = (SpaceShip)g.GetComponent(typeof(SpaceShip));
			myShip.taken = true;
			g.transform.localPosition = Vector3.zero;
			if(!lowFuel) myShip.Fly();
		}
		else if(!spaceshipMode && playerIndex == 1 && gamegod.ship != null)
			gamegod.ship.MySwitchShip(3);
	}

	public virtual IEnumerator DemoEnd() {
		// The demo's last flight: GameGod has run LowFuel already, so the ship drifts on its own.
		lookForControls = false;
		yield break;
	}

	public virtual void PauseMe(bool p) {
		if(p == paused) return;
		paused = p;
		if(p) {
			pausedVelocity = myRigidbody.velocity;
			myRigidbody.velocity = Vector3.zero;
		}
		else myRigidbody.velocity = pausedVelocity;
	}

	public virtual IEnumerator OverridePosition(Vector3 v) {
		v.z = myTransform.position.z;
		touchingPlanet = false;
		jumpTime = Time.time;
		myTransform.position = v;
		myRigidbody.velocity = Vector3.zero;
		yield return null;
		myTransform.position = v;
		myRigidbody.velocity = Vector3.zero;
	}

	// Brings player 2 back next to player 1 when they drift too far apart.
	public virtual void CenterInCamera(Vector3 v) {
		v.z = myTransform.position.z;
		myTransform.position = v + new Vector3(0, 0.2f, 0);
		myRigidbody.velocity = Vector3.zero;
		if(!spaceshipMode) {
			touchingPlanet = false;
			jumpTime = Time.time;
		}
	}

	public virtual IEnumerator SuperGravity(Vector3 v) {
		touchingPlanet = false;
		jumpTime = Time.time;
		while(!touchingPlanet && !dead && Time.time - jumpTime < 1) {
			myRigidbody.velocity = Subtract2d(v, myTransform.position).normalized * jumpSpeed * 2;
			yield return null;
		}
	}

	// Box index: 0 magnet, 1 chick hammer, 2 cologne, 3 blade, 4 mines, 5 car, 6 hook.
	public virtual IEnumerator ActivatePower(int i) {
		EndPower();
		if(i < 0 || i > 6) yield break;
		currentPower = i + 1;
		powerEnd = Time.time + powerTime;
		if(i == 0) magnet.gameObject.active = true;
		else if(i == 1) {
			hammer.gameObject.SetActiveRecursively(true);
			hammer.gameObject.animation.Play();
		}
		else if(i == 2) {
			cologne.gameObject.SetActiveRecursively(true);
			gamegod.ChickDehodorant(myTransform);
		}
		else if(i == 3) {
			blade.gameObject.SetActiveRecursively(true);
			blade.transform.position = myTransform.position;
			blade.BladeStart(myTransform);
		}
		else if(i == 5) {
			usingCar = true;
			car.SetActiveRecursively(true);
		}
		else if(i == 6) {
			hook.gameObject.SetActiveRecursively(true);
			hook.TurnOn();
			hook.gameObject.animation.Play();
		}
	}

	public virtual void EndPower() {
		if(currentPower == 1) magnet.gameObject.active = false;
		else if(currentPower == 2) hammer.gameObject.SetActiveRecursively(false);
		else if(currentPower == 3) {
			gamegod.ChickOffDehodorant();
			cologne.gameObject.SetActiveRecursively(false);
		}
		else if(currentPower == 4) {
			blade.BladeEnd(myTransform);
			blade.gameObject.SetActiveRecursively(false);
		}
		else if(currentPower == 6) {
			usingCar = false;
			car.SetActiveRecursively(false);
		}
		else if(currentPower == 7) {
			hook.TurnOn();
			hook.gameObject.SetActiveRecursively(false);
		}
		currentPower = 0;
	}

	// A mine is left on the surface just behind the take-off point.
	public virtual void DropMine(Vector3 n, Vector3 point) {
		if(mines.Length == 0) return;
		Vector3 behind = point - new Vector3(n.y, -n.x, 0) * myHeight;
		StartCoroutine(mines[nextMine].Place(myPlanet, behind, Quaternion.LookRotation(Vector3.forward, n), n));
		nextMine = (nextMine + 1) % mines.Length;
	}

	public virtual string GetPowerNameFromIndex(int i) {
		if(i < 0 || i >= powerNames.Length) return string.Empty;
		return powerNames[i];
	}

	public virtual bool isPlayer1UseCar() {
		return usingCar;
	}

	// A rented car is one of GobalData's; the forced guide's car is free.
	public virtual bool useRentCar() {
		if(usingCar || dead) return false;
		if(!forceGuide) {
			if(gamegod.rcBtn != null) {
				if(!gamegod.rcBtn.useRc()) return false;
			}
			else if(!GobalData.Instance.useRC()) return false;
		}
		StartCoroutine(ActivatePower(5));
		return true;
	}

	// Before GameGod destroys a section: nothing of the player may stay parented to it.
	public virtual void RemovePartsBeforeDestroy() {
		for(int i = 0; i < mines.Length; i++)
			if(mines[i].placed) mines[i].Unplace();
		if(currentPower == 7) EndPower();
	}

	public virtual void SetPurchases() {
		doubleJump = EncryptedPlayerPrefs.GetInt("doubleJump") == 1;
		menage = EncryptedPlayerPrefs.GetInt("menage") == 1;
		coinDoubler = EncryptedPlayerPrefs.GetInt("coinDoubler") == 1;
		chicks4life = EncryptedPlayerPrefs.GetInt("chicks4life") == 1;
	}

	public virtual void setDoubleJump(bool b) {
		doubleJump = b;
	}

	public virtual void CoinPicked() {
		int n = coinDoubler ? 2 : 1;
		coinsN += n;
		coinsNfake += n;
		UpdateCoinsGUI();
	}

	public virtual void BloodMoney() {
		coinsN += bloodMoneyCoins;
		coinsNfake += bloodMoneyCoins;
		UpdateCoinsGUI();
	}

	// With "chicks4life" every third chick saved gives a heart.
	public virtual void OneMoreChick() {
		chicksN++;
		UpdateChicksGUI();
		if(chicks4life && chicksN % 3 == 0) {
			heartsN++;
			UpdateHeartsGUI();
		}
	}

	public virtual void UpdateHeartsGUI() {
		heartsText.text = heartsN.ToString();
	}

	public virtual void UpdateCoinsGUI() {
		coinsText.text = coinsN.ToString();
	}

	public virtual void UpdateChicksGUI() {
		chicksText.text = chicksN.ToString();
	}

	public virtual void TutArrow() {
		if(tutArrow != null) tutArrow.SetActiveRecursively(true);
	}

	public virtual void NoTutArrow() {
		if(tutArrow != null) tutArrow.SetActiveRecursively(false);
	}

	public virtual Vector3 Subtract2d(Vector3 v, Vector3 v2) {
		return new Vector3(v.x - v2.x, v.y - v2.y, 0);
	}
}

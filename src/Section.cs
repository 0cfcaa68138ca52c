/*
 * Computes 2D pull vectors for points inside one level section from its planetoids, and sets up
 * the section's heart pickups. Each force method walks myPlanetoids and keeps each one whose x
 * lies within a band around the query x. For each kept planetoid it adds the offset toward it,
 * divided by the offset's squared length and scaled by mass, so a basic contribution has magnitude
 * mass divided by distance. When the summed x component is nearly zero, the result becomes a
 * horizontal unit push away from the first planetoid. FirstPhysicsHere stores the aim and a picked
 * target planet, which PhysicsHere(pos, longJump) then reads.
 */
using UnityEngine;

[System.Serializable]
public class Section : MonoBehaviour {

	/// <summary>
	/// Index 0 serves as the reference for every fallback push and for Limits, so the array needs
	/// at least one entry.
	/// </summary>
	public GravityField[] myPlanetoids;
	/// <summary>
	/// Parallel to myPlanetoids and at least as long. Each entry is the x used for the nearness
	/// test; an entry of -1000 means use the planetoid's current transform x instead.
	/// </summary>
	public float[] myXs;
	public Transform myTransform;
	public GameObject myGO;
	public PlanetChick planetChick;
	/// <summary>
	/// Shared loop index, reset to zero at the start of each method that walks the planetoids.
	/// </summary>
	private int planetCounter;
	private Vector3 thisForce;
	private Vector3 thisVector;
	private Vector3 lastPlayerPosition;

	/// <summary>
	/// Aim state written by FirstPhysicsHere (whereTo, whereV, xBigger, planetPicked, nearestPick)
	/// and read by PhysicsHere(pos, longJump), which uses whatever the latest FirstPhysicsHere call
	/// left.
	/// </summary>
	private Vector3 planetPicker;
	private Transform planetPicked;
	private Vector3 pickedPosition;
	/// <summary>
	/// Reset to 10 by every FirstPhysicsHere call, so a value set in the inspector lasts only until
	/// the first one.
	/// </summary>
	public float minimumDistance;
	private float nearestPick;
	private Vector3 whereTo;
	private Vector3 whereV;
	private Transform thisPlanet;
	private int numberOfPlanets;
	private bool goingRight;
	private bool xBigger;
	private float thisMag;

	public Bazooka[] bazookas;
	public SpacePirate[] pirates;
	public BombShip[] bombships;
	/// <summary>
	/// Start touches these only when there are exactly three entries and the third is not null.
	/// </summary>
	public GameObject[] hearts;
	public float leftMost;
	public float rightMost;
	public Material[] sectionMaterials;
	
	private float thisX;
	private float thisY;
	
	/// <summary>
	/// A fake section is registered with GameGod only if noStore is also set.
	/// </summary>
	public bool fake;
	private GameGod gamegod;
	
	public GameObject coinSection;
	public Transform firstPlanet;
	
	public bool noStore;
	
	private int playerHearts;
	
	
	/// <summary>
	/// Calls Limits here so leftMost, rightMost and firstPlanet are ready before any Start runs.
	/// </summary>
	public virtual void Awake () {
		myGO = gameObject;
		myTransform = transform;
		Limits();
	}
	
	/// <summary>
	/// Finds the x range of the planetoids and makes the leftmost one firstPlanet. For example, xs
	/// 3, -2 and 5 give leftMost -2 with firstPlanet the second one, and rightMost 5.
	/// </summary>
	public virtual void Limits () {
		float tempPos;
		planetCounter = 0;
		firstPlanet = myPlanetoids[0].transform;
		leftMost = firstPlanet.position.x;
		rightMost = leftMost;
		while (planetCounter < myPlanetoids.Length) {
			tempPos = myPlanetoids[planetCounter].transform.position.x;
			if (tempPos < leftMost){
				leftMost = tempPos;
				firstPlanet = myPlanetoids[planetCounter].transform;
			}
			else if (tempPos > rightMost)
				rightMost = tempPos;
			planetCounter++;
		}
	}

	/// <summary>
	/// Registers with GameGod as type 1 (noStore) or type 2 (not fake), then hides hearts according
	/// to how many hearts the players already have.
	/// </summary>
	public virtual void Start () {
		gamegod = GameGod.instance;
		if (noStore) gamegod.NewSection(this, 1);
		else if (!fake) gamegod.NewSection(this, 2);
		// In multiplayer the lower count of the two players decides, so hearts stay visible while
		// either player is short.
		playerHearts = gamegod.player1.heartsN;
		if (gamegod.multiplayer) {
			int player2Hearts = gamegod.player2.heartsN;
			if (player2Hearts < playerHearts) playerHearts = player2Hearts;
		}
		if ((hearts != null) && hearts.Length == 3){
			if (hearts[2] != null) {
				// More than four sections hides all three. Otherwise 3 hearts hides the middle
				// one, 4 hides the middle and last, 5 or more hides all, and fewer than 3 hides
				// none.
				if (gamegod.numberOfSections > 4) {
					hearts[0].active = false;
					hearts[1].active = false;
					hearts[2].active = false;
				}
				else if (playerHearts == 3) hearts[1].active = false;
				else if (playerHearts == 4) {
					hearts[1].active = false;
					hearts[2].active = false;
				}
				else if (playerHearts >= 5) {
					hearts[0].active = false;
					hearts[1].active = false;
					hearts[2].active = false;
				}
				// The middle heart's spot is handed over to a letter pickup in place of the heart.
				if (gamegod.hasWord && gamegod.numberOfSections > 0) {
					hearts[1].active = false;
					gamegod.PlaceLetter(hearts[1].transform.position);
				}
			}
		}
	}

	public virtual void Activate () {
	}
	
	/// <summary>
	/// Draws a scene-view line from the last aimed position to the target picked by
	/// FirstPhysicsHere.
	/// </summary>
	public virtual void Update () {
	    if (planetPicked != null)
			Debug.DrawLine(lastPlayerPosition, planetPicked.position, Color.green);
	}

	/// <summary>
	/// Plain pull with a band of two units around pos.x. For example, a planetoid of mass 3 lying 2
	/// units to the right adds (2,0)/4*3 = (1.5,0).
	/// </summary>
	public virtual Vector3 PhysicsHere (Vector3 pos) {
		planetCounter = 0;
		thisForce = new Vector3(0,0,0);
		while (planetCounter < myPlanetoids.Length){
			if (myXs[planetCounter] == -1000){
				thisX = myPlanetoids[planetCounter].myTransform.position.x;
			}
			else thisX = myXs[planetCounter];
			if (MathAbs(thisX - pos.x) <= 2){
				thisVector = Subtract2d(myPlanetoids[planetCounter].myTransform.position, pos);
				thisForce += thisVector/SqrMagnitude2d(thisVector) * myPlanetoids[planetCounter].myMass;
			}
			planetCounter++;
		}
		// Near-zero horizontal pull falls back to (1,0,0) when planetoid 0 is left of or level
		// with pos, and to (-1,0,0) otherwise.
		if (MathAbs(thisForce.x) < 0.0001f){
			thisVector = Subtract2d(myPlanetoids[0].myTransform.position, pos);
			if (thisVector.x <= 0)
				thisForce = new Vector3(1,0,0);
			else
				thisForce = new Vector3(-1,0,0);
		}
		return thisForce;
	}

	/// <summary>
	/// Jump-time pull. It records pos as lastPlayerPosition and centres the band halfway between
	/// pos.x and whereTo.x, so planetoids ahead along the aim are included earlier.
	/// </summary>
	public virtual Vector3 PhysicsHere (Vector3 pos, bool longJump) {
		planetCounter = 0;
		thisForce = new Vector3(0,0,0);
		lastPlayerPosition = pos;
		numberOfPlanets = 0;
		while (planetCounter < myPlanetoids.Length){
			thisPlanet = myPlanetoids[planetCounter].myTransform;
			if (myXs[planetCounter] == -1000){
				thisX = thisPlanet.position.x;
			}
			else thisX = myXs[planetCounter];
			if (MathAbs(thisX - SNFloatLerp(pos.x,whereTo.x,0.5f)) <= 2){
				numberOfPlanets++;
				thisVector = Subtract2d(thisPlanet.position, pos);
				// Shrinks the offset along the dominant aim axis (×0.7 if the planetoid lies that
				// way, ×0.9 if not), which strengthens and bends its pull.
				thisVector = EvaluatePlanet(thisVector, whereV, xBigger, 0.7f, 0.9f);
				thisForce += thisVector/SqrMagnitude2d(thisVector) * myPlanetoids[planetCounter].myMass;
			}
			planetCounter++;
		}
		if (MathAbs(thisForce.x) < 0.0001f){
			thisVector = Subtract2d(myPlanetoids[0].myTransform.position, pos);
			if (thisVector.x <= 0)
				thisForce = new Vector3(1,0,0);
			else
				thisForce = new Vector3(-1,0,0);
		}
		// Adds an extra pull toward planetPicked of magnitude 0.5 divided by distance cubed;
		// nearestPick only drops below minimumDistance after FirstPhysicsHere has assigned
		// planetPicked.
		if (!longJump && nearestPick < minimumDistance){
			thisVector = Subtract2d(planetPicked.position, pos);
				thisForce += thisVector/SqrMagnitude2d(thisVector)/SqrMagnitude2d(thisVector) * 0.5f;
		}
		// The whole result, fallback included, is scaled by 1.2.
		return thisForce*1.2f;
	}
	
	/// <summary>
	/// Starts a jump: it stores the aim direction and resets the pick threshold to 10. It also
	/// picks the nearest planetoid to the aimed point, other than myPlanet, and returns the plain
	/// pull at pos.
	/// </summary>
	public virtual Vector3 FirstPhysicsHere (Vector3 pos, Vector3 where, Transform myPlanet) {
		planetCounter = 0;
		minimumDistance = 10;
		nearestPick = minimumDistance;
		whereV = where;
		if (where.x > 0) goingRight = true; else goingRight = false;
		thisForce = new Vector3(0,0,0);
		lastPlayerPosition = pos;
		// The aimed point is 0.3 of the aim vector ahead of pos; xBigger records whether
		// horizontal aim dominates.
		whereTo = lastPlayerPosition + (where * 0.3f);
		if (Mathf.Abs(where.x) >= Mathf.Abs(where.y)) xBigger = true; else xBigger = false;
		while (planetCounter < myPlanetoids.Length){
			thisPlanet = myPlanetoids[planetCounter].myTransform;
			if (myXs[planetCounter] == -1000){
				thisX = thisPlanet.position.x;
			}
			else thisX = myXs[planetCounter];
			if (MathAbs(thisX - pos.x) <= 2){
				planetPicker = Subtract2d(thisPlanet.position, whereTo);
				// Planetoids ahead are pulled closer (×0.2) and those behind pushed far away
				// (×200). With aim (1,0), an offset (2,0.5) scores 0.16+0.25 = 0.41, while (-1,0)
				// scores 40000 and is never picked.
				planetPicker = EvaluatePlanet(planetPicker,where,xBigger,0.2f,200f);
				thisMag = SqrMagnitude2d(planetPicker);
				if (thisMag < nearestPick && thisPlanet != myPlanet){
					nearestPick = thisMag;
					planetPicked = thisPlanet;
				}
				thisVector = Subtract2d(myPlanetoids[planetCounter].myTransform.position, pos);
				thisForce += thisVector/SqrMagnitude2d(thisVector) * myPlanetoids[planetCounter].myMass;
			}
			planetCounter++;
		}
		if (MathAbs(thisForce.x) < 0.0001f){
			thisVector = Subtract2d(myPlanetoids[0].myTransform.position, pos);
			if (thisVector.x <= 0)
				thisForce = new Vector3(1,0,0);
			else
				thisForce = new Vector3(-1,0,0);
		}
		return thisForce;
	}
	
	/// <summary>
	/// Scales only the x or only the y component, chosen by xBig. A component of zero, or one
	/// opposite to v, gets otherWayFactor.
	/// </summary>
	public virtual Vector3 EvaluatePlanet (Vector3 p, Vector3 v, bool xBig, float sameWayFactor, float otherWayFactor) {
		if (xBig){
			if ((v.x > 0 && p.x > 0) || (v.x < 0 && p.x < 0)){
				p.x = p.x * sameWayFactor;
			}
			else {
				p.x = p.x * otherWayFactor;
			}
		}
		else {
			if ((v.y > 0 && p.y > 0) || (v.y < 0 && p.y < 0))
				p.y = p.y * sameWayFactor;
			else
				p.y = p.y * otherWayFactor;
		}
		return p;
	}
	
	/// <summary>
	/// Pull variant in which planetoids within squared distance 1 count double and the final y is
	/// doubled. It also overwrites whereTo, which moves the band of PhysicsHere(pos, longJump)
	/// until FirstPhysicsHere runs again.
	/// </summary>
	public virtual Vector3 PhysicsHere (Vector3 pos, float f, Vector3 where){
		planetCounter = 0;
		thisForce = new Vector3(0,0,0);
		goingRight = false;
		whereTo = where;
		if (f > 0){
			goingRight = true;
			f = 1;
		}
		else f = -1;
		while (planetCounter < myPlanetoids.Length){
			if (myXs[planetCounter] == -1000){
				thisX = myPlanetoids[planetCounter].myTransform.position.x;
			}
			else thisX = myXs[planetCounter];
			if (MathAbs(thisX - pos.x) <= 2){
				thisVector = Subtract2d(myPlanetoids[planetCounter].myTransform.position, pos);
				thisMag = SqrMagnitude2d(thisVector);
				if (thisMag <= 1)
					thisForce += thisVector/thisMag * myPlanetoids[planetCounter].myMass * 2;
				else
					thisForce += thisVector/thisMag * myPlanetoids[planetCounter].myMass;
			}
			planetCounter++;
		}
		if (MathAbs(thisForce.x) < 0.0001f){
			thisVector = Subtract2d(myPlanetoids[0].myTransform.position, pos);
			if (thisVector.x <= 0)
				thisForce = new Vector3(1,0,0);
			else
				thisForce = new Vector3(-1,0,0);
		}
		thisForce.y = thisForce.y * 2;
		return thisForce;
	}
	
	/// <summary>
	/// Same as the plain pull but with a one-unit band, so enemies feel fewer planetoids.
	/// </summary>
	public virtual Vector3 PhysicsHereEnemy (Vector3 pos) {
		planetCounter = 0;
		thisForce = new Vector3(0,0,0);
		while (planetCounter < myPlanetoids.Length){
			if (myXs[planetCounter] == -1000){
				thisX = myPlanetoids[planetCounter].myTransform.position.x;
			}
			else thisX = myXs[planetCounter];
			if (MathAbs(thisX - pos.x) <= 1){
				thisVector = Subtract2d(myPlanetoids[planetCounter].myTransform.position, pos);
				thisForce += thisVector/SqrMagnitude2d(thisVector) * myPlanetoids[planetCounter].myMass;
			}
			planetCounter++;
		}
		if (MathAbs(thisForce.x) < 0.0001f){
			thisVector = Subtract2d(myPlanetoids[0].myTransform.position, pos);
			if (thisVector.x <= 0)
				thisForce = new Vector3(1,0,0);
			else
				thisForce = new Vector3(-1,0,0);
		}
		return thisForce;
	}
	/// <summary>
	/// Only planetoids with a fixed myXs entry count, and only within one unit; planetoids whose
	/// entry is -1000 are ignored.
	/// </summary>
	public virtual Vector3 PhysicsHereObj (Vector3 pos) {
		planetCounter = 0;
		thisForce = new Vector3(0,0,0);
		for (; planetCounter < myPlanetoids.Length; planetCounter++)
			if (myXs[planetCounter] != -1000){
				thisX = myXs[planetCounter];
				if (MathAbs(thisX - pos.x) <= 1){
					thisVector = Subtract2d(myPlanetoids[planetCounter].myTransform.position, pos);
					thisForce += thisVector/SqrMagnitude2d(thisVector) * myPlanetoids[planetCounter].myMass;
				}
				
		}
		if (MathAbs(thisForce.x) < 0.0001f){
			// If planetoid 0 is gone, the fallback is skipped and the near-zero sum is returned.
			if (myPlanetoids[0] != null){
			thisVector = Subtract2d(myPlanetoids[0].myTransform.position, pos);
			if (thisVector.x <= 0)
				thisForce = new Vector3(1,0,0);
			else
				thisForce = new Vector3(-1,0,0);
			}
		}
		return thisForce;
	}
	
	/// <summary>
	/// Drops z, so all force math stays in the xy plane.
	/// </summary>
	public virtual Vector3 Subtract2d (Vector3 v, Vector3 v2) {
		return new Vector3 (v.x - v2.x, v.y - v2.y, 0);
	}
	
	public virtual float SqrMagnitude2d (Vector3 v) {
		return Mathf.Abs(v.x*v.x+v.y*v.y);
	}
	
	public virtual float MathAbs (float f) {
		if (f < 0) f*= -1;
		return f;
	}
	
	/// <summary>
	/// Clamps howMuch to [0,1]; for example, from 2 to 6 at 0.5 gives 4, and at 1.5 gives 6.
	/// </summary>
	public virtual float SNFloatLerp (float from, float to, float howMuch) {
		if (howMuch < 0) return from;
		else if (howMuch > 1) return to;
		else return (to-from)*howMuch+from;
	}
	
	/// <summary>
	/// Sets whereTo to lastPlayerPosition plus the midpoint of where and where rotated 90 degrees
	/// toward the horizontal side of its x sign. For example, (1,1) gives offset (1,0) and (-1,-1)
	/// gives (-1,0).
	/// </summary>
	public virtual Vector3 GetTangentVector (Vector3 where) {
		if (where.y > 0){
			if (where.x > 0)
				whereTo = lastPlayerPosition + Vector3.Lerp(where, new Vector3(where.y, -where.x,where.z),0.5f);
			else
				whereTo = lastPlayerPosition + Vector3.Lerp(where, new Vector3(-where.y, where.x,where.z),0.5f);
		}
		else {
			if (where.x < 0)
				whereTo = lastPlayerPosition + Vector3.Lerp(where, new Vector3(where.y, -where.x,where.z),0.5f);
			else
				whereTo = lastPlayerPosition + Vector3.Lerp(where, new Vector3(-where.y, where.x,where.z),0.5f);
		}
		return whereTo;
	}
	
	/// <summary>
	/// Removes the whole section object, planetoids included if they are its children.
	/// </summary>
	public virtual void Die () {
		Destroy (gameObject);
	}
}

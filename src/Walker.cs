/*
 * Drives a creature that walks around a planet and bursts when hit. Start casts a ray down onto
 * layer 18 to find the planet, sits the creature on its surface and stores its distance from the
 * planet's centre. While the creature is visible, Update faces it away from the planet, walks it
 * sideways and regularly snaps it back to that distance. Hits from objects named "a" or "b", or
 * contact with layers 26 or 22, call Die, which moves the shared particle and powder effects from
 * GameGod to the creature, then destroys it. The visibility callbacks start and stop the walk and
 * its animation.
 */
using UnityEngine;
using System.Collections;

public class Walker : MonoBehaviour {
	/// <summary>
	/// Filled by the downward raycast in Start; its transform becomes myPlanet.
	/// </summary>
	private RaycastHit hit;
	
	/// <summary>
	/// Frames since the last snap back to the planet's surface; Update resets it at 30, so a snap
	/// happens every 31st visible frame.
	/// </summary>
	private int counter = 0;
	
	/// <summary>A pointer to the transform of this animal</summary>
	public Transform myTransform;
	
	
	
	/// <summary>It's gravity relative to the planet</summary>
	private Vector3 thisGravity;
	
	/// <summary>A pointer to the actual animation being played, in this case it's a script for it, but can be for the whole object</summary>
	public GameObject myAnimation;
	
	/// <summary>Cool thing to use for their falling when the hit the ground</summary>
	public Rigidbody thisRigidbody;
	
	/// <summary>An initial value to force them to fall to one side</summary>
	private Vector3 planetNormal = new Vector3(0, -1, 0);
	
	/// <summary>Just a pointer to the GameGod, to make things faster</summary>
	public GameGod gamegod;
	
	/// <summary>Rigid body Z axis</summary>
	private float myZ;
	
	/// <summary>NOT USED</summary>
	private Vector3 lastNormal;
	
	
	/// <summary>Pointer to the transform of the planet this animal is walking around</summary>
	private Transform myPlanet;
	
	/// <summary>The gravity to apply on the object relative to the planet</summary>
	private Vector3 myGravity;
	
	/// <summary>Distance to the planet's center</summary>
	private float distanceToPlanet;
	
	/// <summary>Pointer to the Liquid Particles</summary>						  
	private ParticleSystem liquidParticles;
	
	/// <summary>Pointer to the Liquid Particles transform</summary>
	private Transform liquidParticlesT;
	
	/// <summary>Pointer to the Powder Particles transform</summary>
	private Transform powT;
	
	/// <summary>Pointer to the Powder Particles object</summary>
	private GameObject powG;
	
	
	
	/// <summary>Timer used to prevent loop this off</summary>
	private float timer;
	
	/// <summary>
	/// Gates Update: the creature only walks and turns while this is true, and a hit only kills it
	/// while this is true.
	/// </summary>
	private bool visibleNow;
	
	/// <summary>
	/// if this animal just get "behind the camera", dont make it invisible, wait to see if this
	/// animal keeps off camera, and only then actually turn it off
	/// </summary>
	private bool turningInvisible;
	
	public bool minhoca; //小虫 is this object just a zerg?

	private string objName;

	public bool destroying;		//is this object already gone?
	
	/// <summary>
	/// Clearing turningInvisible here stops any pending TurnInvisible from halting the animation
	/// once its wait ends.
	/// </summary>
	public virtual void  OnBecameVisible ()
	{
		visibleNow = true;
		turningInvisible = false;
		myAnimation.animation.Play();
	}
	
	public virtual void  OnBecameInvisible ()
	{
		// Only a creature that has been visible starts the delayed hide, and never after game
		// over.
		if (visibleNow)
			if (!gamegod.gameover)
				StartCoroutine(TurnInvisible());
	}
	
	public virtual IEnumerator  TurnInvisible ()
	{
		// timer is one field shared by every running TurnInvisible, so a newer call restarts the
		// 10 s wait for older ones as well.
		timer = Time.time;
		turningInvisible = true;
		
		//wait and see if this one keeps turning invisible or if we will get visible again
		while (Time.time - timer < 10 )
			yield return null;
		//if we got here, that means we waited more than 10s, and didn't turn visible again
		if (!gamegod.gameover)
			if (turningInvisible)
			{
				myAnimation.animation.Stop();
				visibleNow = false;
			}
	}
	
	public virtual void  Awake ()
	{
		myTransform = transform;
		
		// Each kind of creature plays a different clip, both slowed to 0.7 speed; the minhoca clip
		// is also set to loop.
		if (!minhoca)
		{
			myAnimation.animation["walker"].speed = 0.7f;
		}
		else 
		{
			myAnimation.animation["Take 001"].speed = 0.7f;
			//唯一一个小虫uv动画循环播放
			myAnimation.animation["Take 001"].wrapMode = WrapMode.Loop;
		}
	}
	
	public virtual void  Start ()

	{
		gamegod = GameGod.instance;			
					
		// In this branch the creature spawns a "Walker" resource at its own x and y, shifted by
		// (0.05, -0.07) in that object's rotated frame, gives it the creature's parent and a fixed
		// local z, then destroys itself without effects.
		if (!minhoca && gamegod.numberOfSections < 5)
		{
		    //no walkers allowed!
			GameObject thisObject = ((GameObject) Instantiate(((GameObject) (Resources.Load("Walker", typeof(GameObject))))));
			myPlanet = thisObject.transform;
			Vector3 spawnPosition = myPlanet.position;
			spawnPosition.x = myTransform.position.x;
			myPlanet.position = spawnPosition;
			
			spawnPosition = myPlanet.position;
			spawnPosition.y = myTransform.position.y;
			myPlanet.position = spawnPosition;
			
			myPlanet.rotation = myTransform.rotation;
			
			myPlanet.position += myPlanet.TransformDirection(new Vector3(0.05f, -0.07f, 0));
			
			myPlanet.parent = myTransform.parent;
			
			spawnPosition = myPlanet.localPosition;
			spawnPosition.z = 0.01525545f;
			myPlanet.localPosition = spawnPosition;
			ForceDie();
		}
		else
		{
			
		
		// Casts along the creature's local down, at most twice its world y scale, against layer 18
		// only; the first hit becomes the planet.
		Physics.Raycast(myTransform.position, myTransform.TransformDirection(Vector3.down), out hit, (myTransform.lossyScale.y * 2) , 1 << 18);
		myPlanet = hit.transform;
				
		// Lifts the creature off the hit point along the surface normal, by 1.5 times its scale
		// for minhoca and 1.0 for others.
		if (minhoca)
			myTransform.position = hit.point + (hit.normal * myTransform.lossyScale.y * 1.5f);
		else
			myTransform.position = hit.point + (hit.normal * myTransform.lossyScale.y * 1.0f);
		myTransform.parent = myPlanet;
		
		
		// Only x and y count, so distanceToPlanet is the flat radius that Update restores later.
		myGravity = Subtract2d(myTransform.position, myPlanet.position);
		
		distanceToPlanet = myGravity.magnitude;
		
		// Die needs these references from GameGod, and only this branch sets them.
		liquidParticles = gamegod.liquidParticles;
		
		liquidParticlesT = liquidParticles.transform;
		
		powT = gamegod.powT;
		
		powG = powT.gameObject;
		
		}
	}
	
	public virtual void  OnCollisionEnter (Collision c)
	{
	
		GameObject collisionObject = c.gameObject;
		if (collisionObject.layer == 18)
		{   //if it's a player
			bool simpleObjectCollided = false;
			bool physicsObjectCollided = false;
			if (collisionObject.name == "a")
				simpleObjectCollided = true;
			else
			{	if (collisionObject.name == "b")
				physicsObjectCollided = true; }
			
			if (simpleObjectCollided || physicsObjectCollided)
			{   //if the collision is not "fake", and the monster is still visible (or turning invisible at least)
				// Only counts a hit when the contact normal and the relative velocity agree
				// strongly enough; their dot product must be above 0.3.
				if (Vector3.Dot(c.contacts[0].normal, c.relativeVelocity) > 0.3f)
				{	
					// A creature that is hidden or waiting to be hidden cannot be killed by a hit.
					if (!turningInvisible)
						if (visibleNow)
						{
							// Starts the camera focus before Die destroys this object.
							StartCoroutine(gamegod.CameraFocus(myTransform.position, 3.0f));
								Die();
							// The first ReportEvent argument is always 4; the second tells minhoca
							// (2) from other creatures (4), and the third is 1 or 2 depending on
							// the hitter.
							if (minhoca)
					        {
								if (simpleObjectCollided)
									gamegod.ReportEvent(4, 2, 1);
								else
								{	if (physicsObjectCollided)
										gamegod.ReportEvent(4, 2, 2); }
							}
							else
							{	if (simpleObjectCollided)
									gamegod.ReportEvent(4, 4, 1);
								else
								{	if (physicsObjectCollided)
										gamegod.ReportEvent(4, 4, 2);
								}
							}
						}
				}
			}
			
		}
		else
		{
			// Any contact with layer 26 or 22 kills the creature, whatever the speed, and reports
			// 3 as the third argument.
			if (collisionObject.layer == 26 ||  collisionObject.layer == 22)
			{ //floor or forward block
				Die();
				if (minhoca)
					gamegod.ReportEvent(4, 2, 3);
				else
					gamegod.ReportEvent(4, 4, 3);
			}
		}
	}
	
	public virtual void  Die ()
	{
		visibleNow = false;
		// Moves the effects only in x and y, so they keep their own z depth.
		Vector3 effectPosition = liquidParticlesT.position;
		effectPosition.x = myTransform.position.x;
		liquidParticlesT.position = effectPosition;
		effectPosition = liquidParticlesT.position;
		effectPosition.y = myTransform.position.y;
		liquidParticlesT.position = effectPosition;
		
		// Steps the particles forward slightly, then plays them at the new spot.
		liquidParticles.Simulate(0.005f);
		liquidParticles.Play();
		
		effectPosition = powT.position;
		effectPosition.x = myTransform.position.x;
		powT.position = effectPosition;
		
		effectPosition = powT.position;
		effectPosition.y = myTransform.position.y;
		powT.position = effectPosition;
						
		powG.animation.Play();
		

		Destroy(gameObject);
	}
	///used to destroy the zerg without any special effect when they are created between walls
	///this skips the normal "Die()" method, which would destroy the zergs with sounds and particles
	public virtual void  ForceDie ()
	{
		// Skips the particles and powder that Die shows.
		Destroy(gameObject);
	}
	
	public virtual void  Update ()
	{
		if (visibleNow) {
			// Turns the creature so its local up points away from the planet centre.
			myTransform.rotation = Quaternion.LookRotation(Vector3.forward, myGravity);

			RunPlanet();
			//never go off that line against the planet! -> c'mon, no aliens are created in space!
			myGravity = Subtract2d(myTransform.position, myPlanet.position);
            if (counter >= 30) {
                counter = 0;
                // Walking in a straight line drifts off the circle; for example, at a distance of
                // 2.03 with distanceToPlanet 2 it is pulled back to exactly 2 on the same
                // direction.
                myTransform.position = myPlanet.position + myGravity.normalized * distanceToPlanet;
            } else {
                counter++;
            }
        }
	}
	
	/// <summary>Animal moving code</summary>
	public virtual void  RunPlanet ()
	{
        
		// Walks along local -x, which the rotation keeps tangent to the planet; minhoca moves at
		// 0.25 units per second and others at 0.6.
		if (!minhoca)
			myTransform.position += ((myTransform.TransformDirection(new Vector3(-1, 0, 0))) * 0.6f * Time.deltaTime);
		else
			myTransform.position += ((myTransform.TransformDirection(new Vector3(-1, 0, 0))) * 0.25f * Time.deltaTime);
	}
	/// <summary>Work around for Vector3.Lerp missing on Unity Script</summary>
	public virtual Vector3  SNVector3Lerp (Vector3 from, Vector3 to, float howMuch)
	{
		// Blends only x and y and keeps from.z, e.g. from (0,0,5) to (10,4,9) at 0.5 gives
		// (5,2,5).
		return new Vector3(((to.x - from.x) * howMuch) + from.x, ((to.y - from.y) * howMuch) + from.y, from.z);
	}
	
	
	public virtual Vector3  Subtract2d (Vector3 v, Vector3 v2)
	{
		// Sets z to 0 so that magnitudes and rotations only use the plane of the planet.
		return new Vector3(v.x - v2.x, v.y - v2.y, 0);
	}
	
	public virtual float  MathAbs (float f)
	{
		// Returns the absolute value, e.g. -3 becomes 3 and 0 stays 0.
		if (f < 0) f *= - 1;
		return f;
	}
	
	/// <summary>
	/// Implementazione necessaria poiche' la scena viene distruta quando la partita finisce.
	///  Si cerca di evitare che alcune istruzioni che dopo la distruzione ritornino il fatidico
	///  errore "null pointer exception".
	/// </summary>
	public virtual void  PrepareForDestroy ()
	{
		// StopAllCoroutines also ends any pending TurnInvisible.
		destroying = true;
		StopAllCoroutines();
	}
}

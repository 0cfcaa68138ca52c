/*
 * Handles a falling crate that grants a power. When a collider on one of two layers enters its
 * trigger, the crate plays a closing animation and pops an icon. GameGod then pauses the game for
 * the box choice, and afterwards GameGod's boxResult is activated on player1 unless that player is
 * using the car. The empty flag makes each crate act once until Restart clears it, and CheckPowers
 * recounts owned powers into GameGod whenever the crate starts or restarts.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class HelpKit : MonoBehaviour
{
	public Player player1; //= null;

	public Player player2; //= null;

	public GameObject myBody; //= null;

	public Rigidbody myRigidbody; //= null;

	public bool empty; //= false;

	public GameObject iconPop; //= null;

	private MeshRenderer iconPopM; //= null;

	public Transform myTransform; //= null;

	public MeshRenderer leftOverBox; //= null;

	private Randomizer powerRandomizer; //= null;

	private Transform iconPopT; //= null;

	private GameGod gamegod; //= null;

	/// <summary>
	/// Passed to the Randomizer built in CheckPowers; defaults to 6.
	/// </summary>
	public int numberOfPowersAvailable; //= 6;

	public Material[] helpKitIcons;

	private GameObject thisGO; //= null;

	public AudioClip buttonTap; //= null;

	private AudioSource tapSource; //= null;

	private float timer; //= 0;

	public HelpKit()
	{
		numberOfPowersAvailable = 6;
	}

	public virtual void Start()
	{
		tapSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		tapSource.clip = buttonTap;
		tapSource.volume = 1;
		myRigidbody = myBody.rigidbody;
		myTransform = transform;
		iconPopT = iconPop.transform;
		iconPopM = (MeshRenderer)iconPop.renderer;
		gamegod = GameGod.instance;
		CheckPowers();
		leftOverBox.enabled = true;
	}

	/// <summary>
	/// Maps indices 0 to 5 onto the power numbers 1 to 6 used by IntToReference. For example, 2
	/// gives 6, which is cologne; any other input gives 0.
	/// </summary>
	public virtual int switchType(int type)
	{
		switch (type)
		{
			case 0:
			{
				return 1;
			}
			case 1:
			{
				return 3;
			}
			case 2:
			{
				return 6;
			}
			case 3:
			{
				return 5;
			}
			case 4:
			{
				return 2;
			}
			case 5:
			{
				return 4;
			}
			default:
			{
				return 0;
			}
		}
	}

	/// <summary>
	/// 0 and unknown numbers give an empty string.
	/// </summary>
	public virtual string IntToReference(int i)
	{
		switch (i)
		{
			case 1:
			{
				return "magnet";
			}
			case 2:
			{
				return "mines";
			}
			case 3:
			{
				return "chickhammer";
			}
			case 4:
			{
				return "car";
			}
			case 5:
			{
				return "blade";
			}
			case 6:
			{
				return "cologne";
			}
			default:
			{
				return string.Empty;
			}
		}
	}

	/// <summary>
	/// Layers 29 and 30 are handled the same way. SelectPower sets empty on its first step, before
	/// it yields, so any later contact returns at once.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider c)
	{
		if (empty)
		{
			yield break;
		}
		thisGO = c.gameObject;
		if (thisGO.layer == 29)
		{
			myBody.animation.Play("paraclose");
			Debug.Log("helpKit-----------------OnTriggerEnter000===");
			// Waits until the choice has finished, so boxResult is read only after the pause ends.
			yield return StartCoroutine("SelectPower");
			if (!player1.isPlayer1UseCar())
			{
				StartCoroutine_Auto(player1.ActivatePower(gamegod.boxResult));
			}
			// The event is reported even when the power is skipped because player1 is in the car.
			gamegod.ReportEvent(12, 0, 0);
		}
		else
		{
			if (thisGO.layer == 30)
			{
				myBody.animation.Play("paraclose");
				Debug.Log("helpKit-----------------OnTriggerEnter111===");
				yield return StartCoroutine("SelectPower");
				if (!player1.isPlayer1UseCar())
				{
					StartCoroutine_Auto(player1.ActivatePower(gamegod.boxResult));
				}
				gamegod.ReportEvent(12, 0, 0);
			}
		}
	}

	/// <summary>
	/// Moves the icon to the crate's x and y while keeping the icon's own z, hides the leftover
	/// box, and plays the pop animation and tap sound.
	/// </summary>
	public virtual IEnumerator SelectPower()
	{
		iconPopM.sharedMaterial = helpKitIcons[0];
		empty = true;
		iconPop.active = true;
		gamegod.isShowBox = true;
		Debug.Log("helpKit-----------------SelectPower==gamegod.isShowBox=" + gamegod.isShowBox);
		float myX = myTransform.position.x;
		Vector3 pos = iconPopT.position;
		pos.x = myX;
		iconPopT.position = pos;
		float myY = myTransform.position.y;
		pos = iconPopT.position;
		pos.y = myY;
		iconPopT.position = pos;
		leftOverBox.enabled = false;
		iconPop.animation.Play();
		tapSource.Play();
		timer = Time.realtimeSinceStartup;
		// The 0.9 second wait uses real time, so it keeps running under a paused time scale. After
		// it, GameGod pauses for the choice and this loop yields until gettingBox clears.
		while (Time.realtimeSinceStartup - timer < 0.9f)
		{
			yield return null;
		}
		gamegod.pauseToGetBox();
		while (gamegod.gettingBox)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Counts how many of eight power keys are stored as 1, including shield and basketball, which
	/// IntToReference never returns.
	/// </summary>
	public virtual void CheckPowers()
	{
		int powersOwned = 0;
		if (EncryptedPlayerPrefs.GetInt("cologne") == 1)
		{
			powersOwned++;
		}
		if (EncryptedPlayerPrefs.GetInt("mines") == 1)
		{
			powersOwned++;
		}
		if (EncryptedPlayerPrefs.GetInt("chickhammer") == 1)
		{
			powersOwned++;
		}
		if (EncryptedPlayerPrefs.GetInt("magnet") == 1)
		{
			powersOwned++;
		}
		if (EncryptedPlayerPrefs.GetInt("blade") == 1)
		{
			powersOwned++;
		}
		if (EncryptedPlayerPrefs.GetInt("car") == 1)
		{
			powersOwned++;
		}
		if (EncryptedPlayerPrefs.GetInt("shield") == 1)
		{
			powersOwned++;
		}
		if (EncryptedPlayerPrefs.GetInt("basketball") == 1)
		{
			powersOwned++;
		}
		gamegod = GameGod.instance;
		gamegod.powersOwned = powersOwned;
		powerRandomizer = new Randomizer(numberOfPowersAvailable, numberOfPowersAvailable - 1);
	}

	/// <summary>
	/// Makes the crate usable again, shows the leftover box, and refreshes the power count.
	/// </summary>
	public virtual void Restart()
	{
		empty = false;
		leftOverBox.enabled = true;
		CheckPowers();
	}

	public virtual void Main()
	{
	}
}

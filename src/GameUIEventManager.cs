/*
 * Turns a tap or a left click into a pause request. listen reads the first touch on phones, or the
 * mouse elsewhere. Interact casts a ray from the GUI camera, and MenuActions acts on the name of
 * the object it hits. listen has no Unity callback name, so it runs only when another component
 * calls it, and it returns at once while GameGod reports click pause as disabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GameUIEventManager : MonoBehaviour
{
	public Camera guiCamera; //= null;

	private Touch touch1;

	private Ray ray;

	private RaycastHit hit;

	private Vector2 inputPos;

	private bool iControls; //= false;

	private GameGod gamegod; //= null;

	private GameObject currentButton; //= null;

	public virtual void Start()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			iControls = true;
		}
		gamegod = GameGod.instance;
	}

	public virtual void listen()
	{
		if (GameGod.instance && !GameGod.instance.GetClickPauseEnable())
		{
			return;
		}
		bool button = false;
		if (iControls)
		{
			// On touch devices only the first frame of a press counts, as on the mouse path.
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
			{
				button = true;
				touch1 = Input.GetTouch(0);
				inputPos = touch1.position;
			}
		}
		else
		{
			if (Input.GetMouseButtonDown(0))
			{
				button = true;
				inputPos = Input.mousePosition;
			}
		}
		if (button)
		{
			Interact();
		}
	}

	public virtual void Interact()
	{
		ray = guiCamera.ScreenPointToRay(inputPos);
		// Hits reach at most 10 units and only objects on the layers set in the mask, so only
		// those objects can act as buttons.
		if (Physics.Raycast(ray, out hit, 10f, 268435456))
		{
			currentButton = hit.transform.gameObject;
			StartCoroutine_Auto(MenuActions(currentButton.name));
		}
	}

	public virtual IEnumerator MenuActions(string i)
	{
		Debug.Log("GameUIEventManager Handle Button : " + i);
		switch (i)
		{
			case "Pause2":
			{
				gamegod.PauseGame();
				break;
			}
			case "Pause1":
			{
				// Pause1 is ignored while GameGod's enterStoreClicked flag is set, while Pause2
				// always pauses.
				if (!GameGod.instance.enterStoreClicked)
				{
					gamegod.PauseGame();
				}
				break;
			}
		}
		// Returns an empty enumerator, so StartCoroutine receives a coroutine that has already
		// finished.
		return UnityRuntimeServices.EmptyEnumerator;
	}

	public virtual void Main()
	{
	}
}

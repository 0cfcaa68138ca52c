/*
 * Drives the rent-car button. It shows the localized description, the remaining count and a cost
 * tip, and shows a guide that hides itself after a timeout.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class RCShow : MonoBehaviour
{
	public TextMesh tipsCost;

	public TextMesh tipsTime;

	public GameObject guide;

	public GameObject rctBtn;

	public TextMesh rentCarDesc;

	private float TimeCount;

	private bool showingGuide;

	public virtual void show()
	{
		ReadConfig instance = ReadConfig.Instance;
		this.rentCarDesc.text = instance.Content("Use") + instance.Content("SpaceRentCar");
		int rentCars = 0;
		// Falls back to a count of 0 when GobalData isn't created yet, which also shows the cost
		// tip.
		if (GobalData.Instance != null)
		{
			rentCars = GobalData.Instance.rcCounts;
		}
		this.tipsTime.text = "X" + rentCars;
		this.rctBtn.SetActiveRecursively(true);
		if (rentCars == 0)
		{
			this.tipsCost.gameObject.active = true;
		}
		else
		{
			this.tipsCost.gameObject.active = false;
		}
	}

	public virtual void hide()
	{
		this.rctBtn.SetActiveRecursively(false);
		this.hideGuide();
	}

	public virtual void Update()
	{
		if (!this.showingGuide)
		{
			return;
		}
		// Real time is used, so the guide still times out while timeScale is 0. It hides once more
		// than 5 seconds have passed since showGuide.
		if (!(Time.realtimeSinceStartup - this.TimeCount <= 5f))
		{
			this.hideGuide();
		}
	}

	public virtual bool useRc()
	{
		// Consumes a rent car through GobalData and refreshes the "X" count label even when the
		// use fails.
		bool result = GobalData.Instance.useRC();
		this.tipsTime.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("X", GobalData.Instance.rcCounts);
		return result;
	}

	public virtual void showGuide()
	{
		// A guide that is already showing keeps its original start time, so repeated calls don't
		// extend it.
		if (this.showingGuide)
		{
			return;
		}
		this.guide.SetActiveRecursively(true);
		this.showingGuide = true;
		this.TimeCount = Time.realtimeSinceStartup;
	}

	public virtual void hideGuide()
	{
		if (!this.showingGuide)
		{
			return;
		}
		this.guide.SetActiveRecursively(false);
		this.TimeCount = 0f;
		this.showingGuide = false;
	}

	public virtual void Play()
	{
		this.rctBtn.animation.Play();
	}

	public virtual void Main()
	{
	}
}

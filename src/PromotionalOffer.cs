/*
 * Runs an invite-friends promotion that grants a character once enough Facebook invites have been
 * sent. Start subscribes to FacebookManager's login and invite events. ActivatePromotion loads the
 * required invite count and shows one character. Each successful invite lowers invitesLeft, and
 * UpdateInvitesLeft calls WinPrize whenever the count is 0 or less.
 */
using System;
using UnityEngine;

[Serializable]
public class PromotionalOffer : MonoBehaviour
{
	public FacebookManager fb;

	public int invitesLeft;

	public int totalInvites;

	public GameObject myGO;

	public TextMesh myText;

	public GameObject allChars;

	public GameObject spaceWolf;

	public GameObject robot;

	public GameObject gwinch;

	public string myPrize;

	public MainMenu mm;

	public virtual void Start()
	{
		this.myGO = this.gameObject;
		this.fb = FacebookManager.GetInstance();
		this.fb.loginSuccessfulEvent += this.OnLoginSuccess;
		this.fb.loginFailedEvent += this.OnLoginFailed;
		this.fb.inviteSuccessfulEvent += this.OnInviteSuccess;
		this.fb.inviteFailedEvent += this.OnInviteFailed;
	}

	public virtual void ActivatePromotion(int i, string prize)
	{
		// The target count comes from plain PlayerPrefs key "promo{i}_value". A missing key reads
		// as 0, so the prize is granted immediately.
		this.SetInvites(PlayerPrefs.GetInt("promo" + i + "_value"));
		this.myPrize = prize;
		// Only i values 1 to 3 swap the displayed character. Any other value leaves allChars as it
		// is.
		if (i == 1)
		{
			this.allChars.SetActiveRecursively(false);
			this.robot.SetActiveRecursively(true);
		}
		else if (i == 2)
		{
			this.allChars.SetActiveRecursively(false);
			this.spaceWolf.SetActiveRecursively(true);
		}
		else if (i == 3)
		{
			this.allChars.SetActiveRecursively(false);
			this.gwinch.SetActiveRecursively(true);
		}
	}

	public virtual void SetInvites(int i)
	{
		this.invitesLeft = i;
		this.totalInvites = i;
		this.UpdateInvitesLeft();
	}

	public virtual void UpdateInvitesLeft()
	{
		this.myText.text = "by inviting " + this.invitesLeft + " friends";
		// This is checked on every refresh, so WinPrize runs again each time the count is
		// refreshed while it stays at 0 or below.
		if (this.invitesLeft <= 0)
		{
			this.WinPrize();
		}
	}

	public virtual void WinPrize()
	{
		// Logs an event whose JSON params are built by string concatenation, then stores the prize
		// key as 1 and clears the menu's waitForRate.
		EventsManager.LogEventWithParams("PromotionCompleted", "{\"Character\" : \"" + this.myPrize + "\", \"Invites Sent\" : " + this.totalInvites + "}");
		EncryptedPlayerPrefs.SetInt(this.myPrize, 1);
		this.mm.waitForRate = false;
	}

	public virtual void Invite()
	{
		// Acts only on iPhone when not logged in. It starts a login and also requests an invite
		// straight away.
		if (Application.platform == RuntimePlatform.IPhonePlayer && !FacebookManager.isLoggedIn)
		{
			this.FacebookLogin();
			this.FacebookInviteFriendWithId(string.Empty);
		}
	}

	public virtual void FacebookLogin()
	{
		FacebookManager.Login();
	}

	public virtual void FacebookInviteFriendWithId(string id)
	{
		FacebookManager.InviteFriendWithId(id);
	}

	public virtual void OnLoginSuccess(string message)
	{
		// Unsubscribes first so a later login won't send another invite, then invites.
		this.fb.loginSuccessfulEvent -= this.OnLoginSuccess;
		this.FacebookInviteFriendWithId(string.Empty);
	}

	public virtual void OnLoginFailed(string message)
	{
		// Each failure handler removes itself, so only the first login or invite failure reaches
		// this object.
		this.fb.loginFailedEvent -= this.OnLoginFailed;
	}

	public virtual void OnInviteSuccess(string s)
	{
		// s is parsed as the number of invites sent and subtracted, clamped at 0. For example, 3
		// left with s = "5" gives 0, which triggers WinPrize.
		this.invitesLeft = Mathf.Max(0, this.invitesLeft - UnityScript.Lang.UnityBuiltins.parseInt(s));
		this.UpdateInvitesLeft();
	}

	public virtual void OnInviteFailed(string message)
	{
		this.fb.inviteFailedEvent -= this.OnInviteFailed;
	}

	public virtual void Main()
	{
	}
}

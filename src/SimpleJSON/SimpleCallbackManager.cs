/*
 * Declares the JSONBinaryTag enum in the SimpleJSON namespace and a set of global void delegate
 * types for store, social, login, score and share results. Most of the delegates take one message
 * string.
 */
using System;

namespace SimpleJSON
{
	public enum JSONBinaryTag
	{
		/// <summary>
		/// Starting at 1 numbers the tags 1 to 7 in order, from Array = 1 to FloatValue = 7, so no
		/// tag has the value 0.
		/// </summary>
		Array = 1,
		Class,
		Value,
		IntValue,
		DoubleValue,
		BoolValue,
		FloatValue,
	}
}
public delegate void ProductsFetchFailed(string message);
public delegate void ProductsFetched(string message);
public delegate void PurchaseFailed(string message);
public delegate void PurchaseSuccessful(string message);
public delegate void RestoreSuccessful(string message);
public delegate void FriendsFailed(string message);
public delegate void FriendsSuccess(string message);
public delegate void InfoFailed(string message);
public delegate void InfoSuccess(string message);
public delegate void InviteFailed(string message);
public delegate void InviteSuccess(string message);
public delegate void LoginFailed(string message);
public delegate void LoginSuccess(string message);
/// <summary>
/// PostScoreFailed, PostScoreSuccess and ShareSuccess are the only delegates here that take no
/// message.
/// </summary>
public delegate void PostScoreFailed();
public delegate void PostScoreSuccess();
public delegate void ScoresFailed(string message);
public delegate void ScoresSuccess(string message);
public delegate void ShareFailed(string message);
public delegate void ShareSuccess();
public delegate void GetFriendsToInviteSuccess(string message);

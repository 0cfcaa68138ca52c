/*
 * Stores an int together with an encoded copy of its digits in EncryptedPlayerPrefs, under two
 * separate keys.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SNPass : MonoBehaviour
{
	public string insertPassword1TenCharsLong;

	public string insertPassword2TenCharsLong;

	public int stringSize;

	[NonSerialized]
	public static SNPass word;

	public virtual void Start()
	{
	}

	public virtual void SetInt(string s, string pw, int i)
	{
		EncryptedPlayerPrefs.SetInt(s, i);
		EncryptedPlayerPrefs.SetString(pw, this.PasswordIt(i));
	}

	/// <summary>
	/// Each decimal digit selects the character at that index in one of two key strings, and the
	/// result is then reversed. For example, 42 becomes key[4] + key[2], which reverses to key[2] +
	/// key[4]. Each key must hold at least 10 characters.
	/// </summary>
	public virtual string PasswordIt(int i)
	{
		string text = null;
		string text2 = null;
		string text3 = null;
		int num;
		num = default(int);
		string text4 = null;
		text4 = string.Empty + i;
		// Random.Range with ints excludes the upper bound, giving 1 to 99. Even numbers pick the
		// first key and odd numbers pick the second.
		num = UnityEngine.Random.Range(1, 100);
		if (num % 2 == 0)
		{
			text = this.insertPassword1TenCharsLong;
		}
		else
		{
			text = this.insertPassword2TenCharsLong;
		}
		int num2;
		num2 = default(int);
		for (; num2 < text4.Length; num2++)
		{
			text2 = text2 + string.Empty + text[UnityBuiltins.parseInt(text4[num2].ToString())];
		}
		num2 = text4.Length - 1;
		while (num2 >= 0)
		{
			text3 = text3 + string.Empty + text2[num2];
			num2--;
		}
		return text3;
	}

	public virtual string DePasswordIt(string s)
	{
		return null;
	}

	public virtual void Main()
	{
	}
}

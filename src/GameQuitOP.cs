/*
 * Handles the two buttons of the quit dialog. Type 0 closes the dialog and resumes the game. Type
 * 1 schedules a push notification timed for when stamina is full, waits briefly, then quits the
 * application.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class GameQuitOP : MonoBehaviour
{
	public GameQuitDlg dlg; //= null;

	public GameGod gamegod; //= null;

	public virtual void Start()
	{
		gamegod = GameGod.instance;
	}

	public virtual IEnumerator onClick(int _type)
	{
		if (_type == 0)
		{
			dlg.hide();
			gamegod.UnpauseGame();
		}
		if (_type == 1)
		{
			// Seconds until stamina is full, which is zero when already full, scaled by 1000
			// before it goes to the push call.
			long leftTime = GobalData.Instance.getAllLeftTime();
			leftTime *= 1000;
			Debug.Log("-------------------GameGod--PauseGame()000============");
			PluginMgr.onPause();
			PluginMgr.startPush("拯救小宇宙", "拯救小宇宙", "亲爱玩家体力值已满！可再次翱翔宇宙！", leftTime);
			Debug.Log("-------------------GameGod--PauseGame()111============");
			Debug.Log("-------------------GameGod--PauseGame()222============");
			float time = Time.realtimeSinceStartup;
			// The 0.8 second wait counts real time since startup, so a paused time scale cannot
			// stall it before the quit.
			while (Time.realtimeSinceStartup - time < 0.8f)
			{
				yield return null;
			}
			Debug.Log("-------------------GameGod--PauseGame()222...============");
			Application.Quit();
			yield break;
		}
	}

	public virtual void Main()
	{
	}
}

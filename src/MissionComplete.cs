/*
 * Forwards the calls to a MissionsLoading instance, running LoadNext as a coroutine here. It plays
 * the cheer unless musicOff is 1.
 */
using UnityEngine;

[System.Serializable]
public class MissionComplete : MonoBehaviour
{
	public MissionsLoading m;
	public AudioSource yeyyyy;
	public virtual void NextMission () {
		m.MissionComplete();
	}
		public virtual void LoadGame () {
		StartCoroutine(m.LoadNext());
	}
		public virtual void PlayYey () {
		if (EncryptedPlayerPrefs.GetInt("musicOff") != 1)
			yeyyyy.Play();
	}
}

/*
 * Holds a public Explosion reference and an empty trigger-exit handler.
 */
using System;
using UnityEngine;

[Serializable]
public class Hoop : MonoBehaviour
{
	public Explosion myExplosion;

	public Hoop()
	{
	}

	public virtual void OnTriggerExit()
	{
	}

	public virtual void Main()
	{
	}
}

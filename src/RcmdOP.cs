/*
 * Forwards a recommendation button's type to RecommandMgr.ToBuy.
 */
using System;
using UnityEngine;

[Serializable]
public class RcmdOP : MonoBehaviour
{
	public RecommandMgr rcmdMgr;

	public virtual void onClick(int type)
	{
		this.rcmdMgr.ToBuy(type);
	}

	public virtual void Main()
	{
	}
}

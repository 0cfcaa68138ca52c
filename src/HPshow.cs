/*
 * Draws stamina every frame as lit icons from hpAry, plus a countdown label, reading
 * GobalData.Instance directly. Start also fills the Best and Coop child labels from ReadConfig.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class HPshow : MonoBehaviour
{
	public GameObject[] hpAry;

	public GameObject Hp; //= null;

	public TextMesh Tips; //= null;

	public GameGod gamegod; //= null;

	[NonSerialized]
	public static HPshow Instance; //= null;

	public virtual void Start()
	{
		Instance = this;
		TextMesh BestScore = (TextMesh)transform.Find("Best").GetComponent(typeof(TextMesh));
		BestScore.text = ReadConfig.Instance.Content("SingleBestScore");
		TextMesh CoopScore = (TextMesh)transform.Find("Coop").GetComponent(typeof(TextMesh));
		CoopScore.text = ReadConfig.Instance.Content("DoubleBestScore");
	}

	public virtual void ShowHP()
	{
		if (GobalData.Instance == null)
		{
			return;
		}
		// Does nothing while Hp is inactive; shoW turns it on.
		if (!Hp.active)
		{
			return;
		}
		for (int i = 0; i < hpAry.Length; i++)
		{
			hpAry[i].SetActiveRecursively(false);
		}
		// The number of lit icons is the smaller of gameHp and the icon count. For example, 10
		// icons with gameHp 7 lights the first seven.
		int litCount = hpAry.Length > GobalData.Instance.gameHp ? GobalData.Instance.gameHp : hpAry.Length;
		for (int i = 0; i < litCount; i++)
		{
			hpAry[i].SetActiveRecursively(true);
		}
		// With every icon lit, the tip is hidden; otherwise it shows the mm:ss time left until the
		// next point.
		if (litCount == hpAry.Length)
		{
			Tips.gameObject.active = false;
		}
		else
		{
			Tips.gameObject.active = true;
			int extraHp = 0;
			bool showCountdown = false;
			if (litCount < hpAry.Length)
			{
				extraHp = (int)GobalData.Instance.gameHpCoverTime;
				showCountdown = true;
			}
			else
			{
				if (litCount > hpAry.Length)
				{
					extraHp = litCount - hpAry.Length;
				}
			}
			if (showCountdown)
			{
				Tips.text = GobalData.Instance.getTimeStr();
			}
			else
			{
				Tips.text = "+" + extraHp.ToString();
			}
		}
	}

	public virtual void Update()
	{
		ShowHP();
	}

	public virtual void shoW()
	{
		Hp.SetActiveRecursively(true);
	}

	public virtual void Main()
	{
	}
}

/*
 * Holds the shop panel's names, descriptions, prices, tools, icon materials and item slots; Awake
 * publishes the static instance, and Start reads GameGod's afterwards.
 */
using UnityEngine;

[System.Serializable]
public class BZdj : MonoBehaviour 
{

	public System.String[] nameAry;
	public System.String[] dscrAry;
	public System.String[] priceAry;
  public System.String[] tools;
  public Material[] mats;
	public BZitem[] items;


   private GameGod gamegod;

	[System.NonSerialized]
	public static BZdj instance;
	
	public void Start()
	{
		gamegod = GameGod.instance;
	}
	
	public void Awake()
	{
	instance = this;
	}
	
	public void Update () {
	}

	public void show()
	{
	}
	
	public void hide()
	{
	}
}

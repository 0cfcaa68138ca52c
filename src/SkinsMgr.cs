/*
 * Remembers the checkbox of the shop tile that was filled last (ShopItemSimple.SetShopItemInfo).
 */
[System.Serializable]
public class SkinsMgr
{
	private static SkinsMgr _Instance;

	public Checkbox ChkBox;

	public static SkinsMgr Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = new SkinsMgr();
			}
			return _Instance;
		}
	}
}

/*
 * Shop entry component that hands buy requests to one of two confirmation dialogs, passing itself,
 * and fills its display through a goods list. The parameterless SetShopItemInfo reuses the stored
 * Item, so the string overload normally runs first.
 */
using UnityEngine;

[System.Serializable]
public class ShopItemSimple : MonoBehaviour
{
    public string Item;
    public string Tname;
    public string Tprice;
    public string Tdscr;
    public Material TitleMat;

    public Material mat;
    public bool buyByMoney;

    public ConfirmBuyDlg cfdlg;
    public ConfirmBuyDlgSY cfdlgsy;
    public GoodsList GList;
    public Checkbox checkBox;
    public ShopItemSimple()
    {
    }

    public virtual void ToBuy()
    {
        cfdlg.showBuyMsg(this, false);
    }

    public virtual void ToBuySy(int type)
    {
        cfdlgsy.showBuyMsg(this, type);
    }

    public virtual void Play()
    {
        if (gameObject.GetComponent<Animation>() != null)
            gameObject.GetComponent<Animation>().Play();
    }

    public virtual void SetShopItemInfo(string item)
    {
        if(GList != null)
            GList.SetShopItemInfo(this, item);
        if (GetComponentInChildren<Skin_InfoMgr>() != null)
            GetComponentInChildren<Skin_InfoMgr>().itemID = item;
        this.Item = item;
        if (mat != null)
        {
            // Targets the first MeshRenderer in this object or its children, unlike the overload
            // below, which sets this object's own Renderer.
            GetComponentInChildren<MeshRenderer>().sharedMaterial = mat;
            if (checkBox != null)
            {
                SkinsMgr.Instance.ChkBox = checkBox;
                checkBox.SelectBox(item);
            }
        }
    }

    public virtual void SetShopItemInfo()
    {
        GList.SetShopItemInfo(this, Item);
        if (mat != null)
            gameObject.GetComponent<Renderer>().sharedMaterial = mat;
    }

    public virtual void Main()
    {
    }
}

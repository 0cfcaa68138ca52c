/*
 * Shows or hides this object as a purchase tip, using GameGod's shop state. Mode 0 offers the
 * first unbought entry of items through the attached ShopItemSimple, and mode 1 checks only sItem.
 * The object is hidden once the chosen item or list is fully bought. showGuide and Update time a
 * separate guide display.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class NewBuyTips : MonoBehaviour
{
    public string[] items;
    public string sItem;
    private GameGod ggod;
    private bool showingGuide;
    public GameObject guide;
    private float TimeCount;

    public NewBuyTips()
    {
    }

    public virtual void Start()
    {
        if (ggod == null)
            ggod = GameGod.instance;
    }

    public virtual void showNewBuyTips(int type)
    {
        if (ggod == null)
            ggod = GameGod.instance;
        if (type == 0)
        {
            int itemCount = Extensions.get_length(items);
            int index = 0;
            // Each item is selected with setThisShopItem before isShopItemBought is asked about
            // it, and the loop stops at the first unbought one.
            while (index < itemCount)
            {
                ggod.setThisShopItem(items[index]);
                if (!ggod.isShopItemBought())
                    break;
                index++;
            }
            // Here index equals itemCount only when every item is bought; with three bought items,
            // index ends at 3.
            if (index == itemCount)
            {
                gameObject.SetActiveRecursively(false);
            }
            else
            {
                ShopItemSimple component = (ShopItemSimple) GetComponent(typeof (ShopItemSimple));
                // Without a ShopItemSimple, the object's active state is left unchanged.
                if (component == null)
                    return;
                component.SetShopItemInfo(items[index]);
                gameObject.SetActiveRecursively(true);
            }
        }
        if (type != 1)
            return;
        ggod.setThisShopItem(sItem);
        if (ggod.isShopItemBought())
        {
            gameObject.SetActiveRecursively(false);
        }
        else
        {
            ShopItemSimple component = (ShopItemSimple) GetComponent(typeof (ShopItemSimple));
            if (component == null)
                return;
            component.SetShopItemInfo(sItem);
            gameObject.SetActiveRecursively(true);
        }
    }

    public virtual void Update()
    {
        // realtimeSinceStartup ignores Time.timeScale, so the guide still hides five seconds after
        // showGuide even when timeScale is zero.
        if (!showingGuide || Time.realtimeSinceStartup - TimeCount <= 5.0f)
            return;
        hideGuide();
    }

    public virtual void showGuide()
    {
        if (showingGuide)
            return;
        guide.SetActiveRecursively(true);
        showingGuide = true;
        TimeCount = Time.realtimeSinceStartup;
    }

    public virtual void hideGuide()
    {
        if (!showingGuide)
            return;
        guide.SetActiveRecursively(false);
        TimeCount = 0.0f;
        showingGuide = false;
    }

    public virtual void Main()
    {
    }
}

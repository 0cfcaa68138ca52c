/*
 * Opens and closes the in-game store camera and settles coins between the players and the saved
 * money total. StoreOn and GetContinues move both players' coins into the encrypted "MyMoney"
 * value and remember the earlier total. StoreOff then works out how much was spent and takes it
 * first from that earlier total, then from the players' coins. storeOn stops either step from
 * running twice in a row, and OnEnable and OnDisable switch click handling and the store component
 * while in a game.
 */
using System;

[Serializable()]
public class ShopCamera : UnityEngine.MonoBehaviour
{
    public ShopMenu theStore;
    public UnityEngine.AudioListener audioListener;
    public GameGod gamegod;
    public int currentCash;
    public int differenceMoney;
    public int totalMoney;
    public bool storeOn;
    public int p1Cash;
    public int p2Cash;
    public virtual void Awake()
    {
        // A saved storeInGame flag of 1 is used up here: it is reset, and the store starts without
        // audio, behind other cameras at depth -200, blocked and disabled.
        if (EncryptedPlayerPrefs.GetInt("storeInGame") == 1)
        {
            EncryptedPlayerPrefs.SetInt("storeInGame", 0);
            audioListener.enabled = false;
            theStore.inGameVersion = true;
            gameObject.camera.depth = -200f;
            theStore.blocked = true;
            theStore.enabled = false;
        }
    }
    public virtual void StoreOff()
    {
        if (!storeOn)
            return;
        storeOn = false;
        p1Cash = gamegod.player1.coinsN;
        p2Cash = gamegod.player2.coinsN;
        differenceMoney = EncryptedPlayerPrefs.GetInt("MyMoney");
        // differenceMoney becomes the amount spent: the total saved before opening, plus the coins
        // moved in, minus what is saved now.
        differenceMoney = totalMoney + currentCash - differenceMoney;
        // Spending up to the earlier total comes from saved money only; beyond it the rest is
        // taken from player 1, then player 2, never below 0. Example: earlier total 100, coins 30
        // and 20, 140 spent: totalMoney -40, player 1 drops to -10 and then 0, player 2 gets 20 -
        // 10 = 10.
        if (differenceMoney >= totalMoney)
        {
            totalMoney = totalMoney - differenceMoney;
            if (totalMoney < 0)
            {
                p1Cash = p1Cash + totalMoney;
                totalMoney = 0;
                if (p1Cash <= 0)
                {
                    p2Cash = UnityEngine.Mathf.Max(0, p2Cash + p1Cash);
                    p1Cash = 0;
                }
            }
        }
        else
            totalMoney -= differenceMoney;
        // The reduced total replaces the merged one saved when the store opened.
        EncryptedPlayerPrefs.SetInt("MyMoney", totalMoney);
        gamegod.player1.coinsN = p1Cash;
        gamegod.player1.UpdateCoinsGUI();
        if (gamegod.multiplayer)
        {
            gamegod.player2.coinsN = p2Cash;
            gamegod.player2.UpdateCoinsGUI();
        }
        gameObject.SetActiveRecursively(false);
        theStore.blocked = true;
        gamegod.player1.inStore = false;
        gamegod.player1.myAnimation.animation.Play("run");
        gamegod.player2.inStore = false;
        gamegod.player2.myAnimation.animation.Play("run");
        gamegod.player1.SetPurchases();
        gamegod.ship.RethinkShip();
        gamegod.ActiveThem();
        if (gamegod.waitForContinue)
            gamegod.Continue();
    }
    public virtual void StoreOff2()
    {
        // Closes without the money settlement, so MyMoney keeps the merged amount.
        storeOn = false;
        gameObject.SetActiveRecursively(false);
        theStore.blocked = true;
    }
    public virtual void GetContinues()
    {
        if (storeOn)
            return;
        storeOn = true;
        gamegod = GameGod.instance;
        theStore.inGameVersion = true;
        // Same flow as StoreOn, except the store opens on its store menu and runs the
        // ForcedGoodies action.
        theStore.currentMenu = theStore.storeMenu;
        theStore.clicked = true;
        gameObject.SetActiveRecursively(true);
        StartCoroutine(theStore.MenuActions("ForcedGoodies"));
        theStore.blocked = false;
        // Depth 200 draws this camera over the game view.
        gameObject.camera.depth = 200f;
        gamegod.DeactiveThem();
        p1Cash = gamegod.player1.coinsN;
        p2Cash = gamegod.player2.coinsN;
        currentCash = p1Cash + p2Cash;
        totalMoney = EncryptedPlayerPrefs.GetInt("MyMoney");
        // Coins are banked into the saved total while the store is open; StoreOff splits them back
        // out.
        EncryptedPlayerPrefs.SetInt("MyMoney", totalMoney + currentCash);
        theStore.ResetMoney();
        Continue.instance.GoBackOneMultiplier();
    }
    public virtual void StoreOn()
    {
        if (storeOn)
            return;
        storeOn = true;
        gamegod = GameGod.instance;
        theStore.inGameVersion = true;
        gameObject.SetActiveRecursively(true);
        theStore.blocked = false;
        gameObject.camera.depth = 200f;
        gamegod.DeactiveThem();
        p1Cash = gamegod.player1.coinsN;
        p2Cash = gamegod.player2.coinsN;
        currentCash = p1Cash + p2Cash;
        totalMoney = EncryptedPlayerPrefs.GetInt("MyMoney");
        EncryptedPlayerPrefs.SetInt("MyMoney", totalMoney + currentCash);
        theStore.ResetMoney();
    }
    public virtual void OnEnable()
    {
        if (GameGod.instance.isInGame)
        {
            GameGod.instance.SetClickNodeEnable(false);
            theStore.enabled = true;
        }
    }
    public virtual void OnDisable()
    {
        if (GameGod.instance.isInGame)
        {
            GameGod.instance.SetClickNodeEnable(true);
            GameGod.instance.enterStoreClicked = false;
            theStore.enabled = false;
        }
    }
    public virtual void Main()
    {
    }
}

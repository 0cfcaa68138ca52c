// Scene 2's offers: Yes/No of the buy dialog (BuyOP), the air-drop panel's buy and close buttons
// (KjbxMgr copies), and MenuCamarer's touch nodes: the next-buy tile (NewBuyTips), the skill slots
// (SkillSlot), the rent-car button (RCShow), the trial guide (XszyMgr: trial tiles, timed offers, the
// take-back notice) and the confirm dialogs (ConfirmBuyDlg, ConfirmBuyDlgSY, ConfirmBuyDlgSH).
using System;
using System.Collections.Generic;
using UnityEngine;
using static Kit;

public static partial class Scenes
{
	// GoodsList rows; mats[10] is the locker's, titleMats are 12 (GoodsList indexes both so).
	static readonly string[] OfferGoods = { "doubleJump", "bloodMoney", "3hearts", "menage", "coinDoubler", "goldDigger", "2chance",
		"chicks4life", "spaceShip3", "rent1car", "locker", "rent6car", "3upgrades", "xslb", "xslbbig" };

	static void RunOffers(GameGod god, Transform hud)
	{
		foreach (string b in new[] { "BuyYes", "BuyNo" })
			Button(b, god.buydlg.transform, b == "BuyYes" ? -1 : 1, -1).Add<BuyOP>().dlg = god.buydlg;
		foreach (string b in new[] { "btBuy_kjbx", "btClose_kjbx" })
		{
			KjbxMgr k = god.kjbx.transform.Find(b).gameObject.Add<KjbxMgr>();
			k.gamegod = god;
			k.page = god.kjbx.page;
			k.buyBtn = god.kjbx.buyBtn;
		}

		List<ClickEventNode> nodes = new List<ClickEventNode>();
		GoodsList list = Obj("GoodsList", hud).Add<GoodsList>();
		list.items = OfferGoods;
		list.names = Array.ConvertAll(OfferGoods, g => ReadConfig.Instance.Content(ShopMenu.PayNode(g)));
		list.dscrs = Array.ConvertAll(OfferGoods, g => ReadConfig.Instance.Content(ShopMenu.PayNode(g) + "Desc"));
		list.prices = new string[OfferGoods.Length];
		list.mats = Array.ConvertAll(OfferGoods, g => Mat(g + "Icon"));
		list.titleMats = Array.ConvertAll(new string[12], _ => Mat("title"));

		// The dialogs first: their nodes lie over the tiles.
		ConfirmBuyDlg cd = Obj("ConfirmBuyDlg", hud, 0, 0, -3, GuiLayer).Add<ConfirmBuyDlg>();
		cd.TxtName = Text("ConfirmName", cd.transform, "", 0, 2);
		cd.TxtPrice = Text("ConfirmPrice", cd.transform, "", 0, 1.4f);
		cd.TxtDscr = Text("ConfirmDesc", cd.transform, "", 0, 0.8f);
		cd.TitleIcon = Art("TitleIcon", cd.transform, 0, 3);
		cd.Icon = Art("Icon", cd.transform, -3, 0);
		cd.iconCoin = Art("iconCoin", cd.transform, 1, 1.4f).gameObject;
		cd.iconRMB = Art("iconRMB", cd.transform, 1, 1.4f).gameObject;
		cd.glist = list;
		Node("YES", cd.transform, -1.5f, -2.5f, "YES", god, nodes);
		Node("NO", cd.transform, 1.5f, -2.5f, "NO", god, nodes);
		god.cnfmbd = cd;
		ConfirmBuyDlgSY sy = Obj("ConfirmBuyDlgSY", hud, 0, 0, -3, GuiLayer).Add<ConfirmBuyDlgSY>();
		sy.TxtName = Text("TrialName", sy.transform, "", 0, 2);
		sy.TxtDscr = Text("TrialDesc", sy.transform, "", 0, 1);
		sy.Icon = Art("Icon", sy.transform, -3, 0);
		Node("SHIYONG", sy.transform, 0, -2.5f, "SHIYONG", god, nodes);
		ConfirmBuyDlgSH sh = Obj("ConfirmBuyDlgSH", hud, 0, 0, -3, GuiLayer).Add<ConfirmBuyDlgSH>();
		Text("TrialOver", sh.transform, "The trial is over", 0, 1);
		Node("shdj", sh.transform, 0, -2.5f, "shdj", god, nodes);

		// The rent-car button: its node, RCShow and the rent1car tile on GameGod.rentCarBtn itself.
		GameObject rc = god.rentCarBtn.gameObject;
		god.rcBtn = rc.Add<RCShow>();
		god.rcBtn.rctBtn = Art("rctBtn", god.rentCarBtn).gameObject;
		Clips(god.rcBtn.rctBtn, Clip("rctBtnPress", 0.2f)).playAutomatically = false;
		god.rcBtn.tipsTime = Text("RentCarCount", god.rcBtn.rctBtn.transform, "", 0.5f, 0.5f);
		god.rcBtn.tipsCost = Text("RentCarCost", god.rcBtn.rctBtn.transform, ReadConfig.Instance.GetShop("Rent1car", "price"), 0.5f, -0.5f);
		god.rcBtn.rentCarDesc = Text("RentCarDesc", god.rcBtn.rctBtn.transform, "", 0, -0.8f);
		god.rcBtn.guide = Art("rentCarGuide", god.rentCarBtn, 1, 1).gameObject;
		ClickEventNode carBtn = rc.Add<ClickEventNode>();
		carBtn.posLP = god.rentCarLt.transform;
		carBtn.posRP = god.rentCarRb.transform;
		carBtn.guiCamera = god.guiCamera;
		carBtn.ClickGO = god.rcBtn.rctBtn;
		carBtn.type = "rentCar";
		nodes.Add(carBtn);
		Offer(rc.Add<ShopItemSimple>(), "rent1car", list, cd, sy);
		god.rcBtn.guide.Off();

		// The next-buy tile, the skill slots (slot 2 is the locker until three slots are bought).
		god.newBTPS = Tile("NewBuyTips", hud, 6.5f, -2, "newTips", "doubleJump", god, nodes, list, cd, sy).gameObject.Add<NewBuyTips>();
		god.newBTPS.items = new[] { "doubleJump", "3hearts", "menage", "bloodMoney", "coinDoubler", "goldDigger", "2chance", "3upgrades" };
		god.newBTPS.sItem = "spaceShip3";
		god.newBTPS.guide = Art("newTipsGuide", god.newBTPS.transform, -1, 0).gameObject.Off();
		SkillSlot slots = Obj("SkillSlot", hud, -2, -4, 0, GuiLayer).Add<SkillSlot>();
		Text("Title", slots.transform, "", 0, 0.7f);
		slots.items = new[] { "doubleJump", "menage", "3hearts" };
		slots.sis = new ShopItemSimple[3];
		slots.ssMask = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			slots.sis[i] = Tile("SS" + i, slots.transform, i * 1.2f, 0, "SS" + i, slots.items[i], god, nodes, list, cd, sy);
			slots.ssMask[i] = Art("ssMask" + i, slots.sis[i].transform).gameObject;
		}
		god.sSlot = slots;

		// The trial guide: the trial tiles (double jump, blood money), the timed offers, the take-back notice.
		XszyMgr x = Obj("XszyMgr", hud).Add<XszyMgr>();
		x.xszy_scty = Tile("xszy_scty", hud, 0, 2, "scty", "doubleJump", god, nodes, list, cd, sy);
		x.xszy_xq = Tile("xszy_xq", hud, 0, 2, "xq", "bloodMoney", god, nodes, list, cd, sy);
		x.xszy_buy_xq = Tile("xszy_buy_xq", hud, 5, 2, "ATips", "bloodMoney", god, nodes, list, cd, sy);
		x.xszy_buy_ufo = Tile("xszy_buy_ufo", hud, 5, 2, "ATips", "spaceShip3", god, nodes, list, cd, sy);
		x.xszy_buy_scty = Tile("xszy_buy_scty", hud, 5, 2, "ATips", "doubleJump", god, nodes, list, cd, sy);
		x.xszy_car = Tile("xszy_car", hud, -6.5f, -2.5f, "rentCarForGuide", "rent1car", god, nodes, list, cd, sy);
		x.carBtn = carBtn;
		x.xszy_sh = sh;
		x.rentCarDesc = god.rcBtn.rentCarDesc;
		god.xszy = x;
		foreach (ShopItemSimple t in new[] { x.xszy_scty, x.xszy_xq, x.xszy_buy_xq, x.xszy_buy_ufo, x.xszy_buy_scty, x.xszy_car })
			t.gameObject.Off();
		cd.gameObject.Off();
		sy.gameObject.Off();
		sh.gameObject.Off();

		MenuCamarer m = Obj("MenuCamarer").Add<MenuCamarer>();
		m.nodeList = nodes.ToArray();
		m.confirm = cd;
		m.confirmsy = sy;
		m.confirmsh = sh;
		m.xszy = x;
		m.carBtn = carBtn;
		m.carBtnSY = x.xszy_car.GetComponent<ClickEventNode>();
	}

	/// <summary>A touch node: blank art with a press clip, its rectangle between LP and RP as the GUI camera sees them.</summary>
	static ClickEventNode Node(string name, Transform parent, float x, float y, string type, GameGod god, List<ClickEventNode> nodes)
	{
		GameObject g = Obj(name, parent, x, y, 0, GuiLayer);
		g.Add<MeshRenderer>();
		Clips(g, Clip(name + "Press", 0.2f)).playAutomatically = false;
		ClickEventNode n = g.Add<ClickEventNode>();
		n.posLP = Obj("LP", g.transform, -0.5f, 0.4f).transform;
		n.posRP = Obj("RP", g.transform, 0.5f, -0.4f).transform;
		n.guiCamera = god.guiCamera;
		n.ClickGO = g;
		n.type = type;
		nodes.Add(n);
		return n;
	}

	/// <summary>A node showing one good (ShopItemSimple), which opens the confirm or the trial dialog.</summary>
	static ShopItemSimple Tile(string name, Transform parent, float x, float y, string type, string item, GameGod god,
		List<ClickEventNode> nodes, GoodsList list, ConfirmBuyDlg cd, ConfirmBuyDlgSY sy)
	{
		return Offer(Node(name, parent, x, y, type, god, nodes).gameObject.Add<ShopItemSimple>(), item, list, cd, sy);
	}

	static ShopItemSimple Offer(ShopItemSimple s, string item, GoodsList list, ConfirmBuyDlg cd, ConfirmBuyDlgSY sy)
	{
		s.Item = item;
		s.Tname = ReadConfig.Instance.Content(ShopMenu.PayNode(item));
		s.GList = list;
		s.cfdlg = cd;
		s.cfdlgsy = sy;
		return s;
	}
}

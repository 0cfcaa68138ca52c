using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BillingTests
{
	static string Now => unchecked((int)((System.DateTime.Now.Ticks - 635241312000000000) / 10000000)).ToString();
	static Run Start() { Run run = new Run("Mission1_N", "1", "AchNumber", "12", "gameHp", "0", "lastSysTime", Now); run.Do("wait 3"); return run; }
	static int Pays(string printed) => Regex.Matches(printed, "BillingDevice MM: pay ").Count;

	// Main menu: stamina refill, festival, newbie and limited-time packs; store: a coin pack and goodies.
	static readonly string[] MenuPays = { "tap buyHp", "wait 1", "tap HPYes", "wait 2", "tap FestivalGift", "wait 1", "tap FestivalYes", "wait 2", "tap FestivalNo", "wait 1",
		"tap xsLibao", "wait 1.5", "tap XSLBYes", "wait 2", "tap XSLBNo", "wait 1.5", "tap TimeLimitYH", "wait 1.5", "tap XSYHLBYes", "wait 2" };
	static readonly string[] StorePays = { "tap Store", "wait 4", "tap Coins", "wait 2", "tap 3000", "wait 3", "tap Back", "wait 2", "tap Goodies", "wait 2",
		"tap 10", "wait 3", "tap rent1car", "wait 3", "tap Back", "wait 2", "tap HotItem", "wait 3" };
	static readonly string[] Granted = { "MyMoney", "continues", "rcCounts", "hasBuyXs", "luchador", "FestivalGift" };

	[Fact]
	public void J18_EachRealMoneyBuyReachesTheBillingStandInWhichAnswersUnpaidAndTheGameGoesOn()
	{
		using Run run = Start();
		int[] before = System.Array.ConvertAll(Granted, run.Int);
		string printed = run.Do(MenuPays);
		Assert.Equal(4, Pays(printed));
		foreach (string page in new[] { "HPDlgPage", "FestivalPage", "XSlibaoPage", "XSYHlibaoPage" })
			Assert.Null(GameObject.Find(page));
		Assert.Equal(0, GobalData.Instance.gameHp);
		printed = run.Do(StorePays);
		Assert.Equal(4, Pays(printed));
		Assert.Equal("Store", run.Scenes);
		Assert.Null(GameObject.Find("BuyDialog"));
		Assert.Equal(before, System.Array.ConvertAll(Granted, run.Int));
	}

	[Fact]
	public void PaidEachMenuAndStoreBuyIsGrantedOnce()
	{
		BillingDevice.AnswerPaid = true;
		try
		{
			using Run run = Start();
			run.Do(MenuPays);
			Assert.Equal(10, GobalData.Instance.gameHp);
			Assert.Equal(1, run.Int("hasBuyXs"));
			Assert.Equal(1, run.Int("luchador"));
			Assert.Equal(1, run.Int("FestivalGift"));
			Assert.Equal(5 + 5, run.Int("rcCounts"));
			Assert.Equal(3 + 5, run.Int("continues"));
			Assert.Null(GameObject.Find("FestivalPage"));
			run.Do(StorePays);
			Assert.Equal(2 * 3000 + 3000, run.Int("MyMoney")); // the first pack counts double
			Assert.Equal(18, run.Int("continues"));
			Assert.Equal(11, run.Int("rcCounts"));
			run.Restart();
			run.Do("wait 3");
			Assert.Equal(2 * 3000 + 3000, run.Int("MyMoney")); // the first pack counts double
			Assert.Equal(0, run.Int("TradeNoCount"));
		}
		finally { BillingDevice.AnswerPaid = false; }
	}
}

using Xunit;

public class BootTests
{
	[Fact]
	public void FirstStartWritesTheSavesAndShowsTheMainMenu()
	{
		using Run run = new Run();
		string shown = run.Do("wait 3", "show");
		Assert.Equal("Menu", run.Scenes);
		Assert.NotEqual(0, run.Int("Mission1_N"));
		Assert.NotEqual(0, run.Int("AchNumber"));
		Assert.Contains("BestScore: 0", shown);
	}

	[Fact]
	public void ASavedRunGoesToTheMissionScreenOnItsWayToTheRun()
	{
		using Run run = new Run("hasSave", "1", "Mission1_N", "1", "AchNumber", "12");
		run.Do("wait 1");
		Assert.Equal("Loading", run.Scenes);
		Assert.Equal(2, run.Int("NextMenu"));
	}

	[Fact]
	public void AnUnfinishedTradeIsQueriedAtBootAndUnpaidGrantsNothing()
	{
		using Run run = new Run("continues", "3", "TradeNoCount", "1", "TradeNo1", "T-1", "ProductId1", "Gift_Continue", "PayCode1", "x");
		run.Do("wait 3");
		Assert.Equal(3, run.Int("continues"));
		Assert.Equal(0, run.Int("TradeNoCount"));
	}

	[Fact]
	public void AnUnfinishedTradeThatWasPaidIsGrantedOnceAtBoot()
	{
		BillingDevice.AnswerPaid = true;
		try
		{
			using Run run = new Run("continues", "3", "TradeNoCount", "1", "TradeNo1", "T-1", "ProductId1", "Gift_Continue", "PayCode1", "x");
			run.Do("wait 3");
			// The gift adds 6 to the 3 saved continues; the count is still 9 after the restart, so
			// the trade was not granted twice.
			Assert.Equal(9, run.Int("continues"));
			run.Restart();
			run.Do("wait 3");
			Assert.Equal(9, run.Int("continues"));
		}
		finally { BillingDevice.AnswerPaid = false; }
	}

	[Theory]
	[InlineData("0")]
	[InlineData("1")]
	public void APaidStaminaRefillFoundAtBootIsKeptAfterARestart(string hasSave)
	{
		BillingDevice.AnswerPaid = true;
		try
		{
			using Run run = new Run("hasSave", hasSave, "gameHp", "2", "TradeNoCount", "1", "TradeNo1", "T-1", "ProductId1", "Shop_FullHp", "PayCode1", "x");
			run.Do("wait 3");
			run.Restart();
			run.Do("wait 3");
			Assert.Equal(10, run.Int("gameHp"));
			Assert.Equal(0, run.Int("TradeNoCount"));
		}
		finally { BillingDevice.AnswerPaid = false; }
	}
}

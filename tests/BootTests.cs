using Xunit;

public class BootTests
{
	[Fact]
	public void FirstStartWritesTheSavesAndShowsTheMainMenu()
	{
		using Run run = new Run();
		run.Do("wait 3");
		Assert.Equal("Menu", run.Scenes);
		Assert.NotEqual(0, run.Int("Mission1_N"));
		Assert.NotEqual(0, run.Int("AchNumber"));
	}
}

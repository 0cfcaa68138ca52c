/*
 * Tests for the Friends scene. Open writes a JSON file into the save folder, points the
 * FACEBOOK_FILE environment variable at it, and opens Friends from the main menu. Each test then
 * reads the printed screen, the scene objects, or the file after the scene has written posts and
 * invites back into it. Dispose clears the variable after each test, so a later test cannot pick
 * up a file from a deleted save folder.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class FriendsTests : IDisposable
{
	public void Dispose() => Environment.SetEnvironmentVariable("FACEBOOK_FILE", null);

	const string Four = @"{""player"": {""id"": ""100"", ""name"": ""Me"", ""score"": 500},
		""friends"": [{""id"": ""101"", ""name"": ""Ann"", ""score"": 1500}, {""id"": ""102"", ""name"": ""Cid"", ""score"": 0},
			{""id"": ""103"", ""name"": ""Dee"", ""score"": 300}],
		""toInvite"": [{""id"": ""201"", ""name"": ""Bob""}, {""id"": ""202"", ""name"": ""Eve""}]}";

	// Starts the game with this facebook.json and opens Friends from the main menu.
	static Run Open(string json, out string file, params string[] savedInts)
	{
		Run run = new Run(savedInts);
		file = Path.Combine(run.Prefs, "facebook.json");
		File.WriteAllText(file, json);
		Environment.SetEnvironmentVariable("FACEBOOK_FILE", file);
		run.Do("wait 3", "tap Friends", "wait 5");
		return run;
	}

	/// <summary>
	/// Turns a list row into a touch at x 480. Rows are 64 pixels apart, counting down from y 544
	/// at row 0, so row 8 gives y 32.
	/// </summary>
	static string Touch(int row) => "touch 480 " + (8.5f - row) * 64;

	/// <summary>
	/// Strips all whitespace so the saved JSON can be matched however it is indented.
	/// </summary>
	static string Squash(string s) => string.Concat(s.Where(c => !char.IsWhiteSpace(c)));

	[Fact]
	public void FriendsListsTheScoresAnswersEachButtonAndBackReturnsToTheMenu()
	{
		using Run run = Open(Four, out string file);
		string list = run.Do("show");
		Assert.Equal("Friends", run.Scenes);
		// The list is ranked by score, highest first: Ann 1500, Me 500, Dee 300, Cid 0.
		Assert.Matches("(?s)1 Ann.*1500.*2 Me.*500.*3 Dee.*300.*4 Cid", list);
		string taps = run.Do("tap Share", "wait 2", "tap Brag", "wait 2", "tap Remind", "wait 2", "tap Invite", "wait 2", Touch(8), "release", "wait 2", "show");
		Assert.DoesNotContain("no active object", taps);
		Assert.DoesNotContain("no friend found!no friend found!", taps);
		string saved = Squash(File.ReadAllText(file));
		// The player's Share posts its own score of 500. Brag goes to Dee (103), the friend just
		// below at 300. Remind goes to Cid (102), whose score is 0.
		Assert.Contains(@"""posts"":[{""type"":""share"",""score"":500},{""type"":""brag"",""to"":""103"",""score"":500},{""type"":""remind"",""to"":""102""}]", saved);
		// Repeated invites are kept, so 201 is listed twice.
		Assert.Contains(@"""invited"":[""201"",""201"",""202""]", saved);
		run.Do("tap Back", "wait 2");
		Assert.Equal("Menu", run.Scenes);
		// A plain Back sets NextMenu to 1, where coming from a run sets 2.
		Assert.Equal(1, run.Int("NextMenu"));
	}

	[Fact]
	public void RowsAboveThePlayerAreOffThePlayerSharesAndBelowAZeroScoreIsReminded()
	{
		using Run run = Open(Four, out string file);
		Friends f = UnityEngine.Object.FindObjectOfType<Friends>();
		// Entries follow the ranking. Only the Share, Brag and Remind entries have colliders on,
		// so touching row 0, Ann's row, writes no post.
		Assert.Equal(new[] { "Friend", "Share", "Brag", "Remind", "Friend", "Friend" }, f.allFriends.Select(c => c.name));
		Assert.Equal(new[] { false, true, true, true, false, false }, f.allFriends.Select(c => c.collider.enabled));
		run.Do(Touch(0), "release", "wait 2");
		Assert.DoesNotContain("posts", File.ReadAllText(file));
	}

	[Fact]
	public void AHigherFacebookScoreRaisesTheBestScore()
	{
		using Run run = Open(Four, out _, "BestScore", "100");
		// The saved best of 100 is below the file's player score of 500, so the best becomes 500.
		Assert.Equal(500, run.Int("BestScore"));
	}

	[Fact]
	public void WithNoPlayerTheFailedMessageShowsAndBackStillWorks()
	{
		using Run run = Open(@"{""friends"": [{""id"": ""101"", ""name"": ""Ann"", ""score"": 1500}]}", out _);
		string shown = run.Do("show");
		Assert.Contains("MessageFailed", shown);
		Assert.DoesNotContain("Ann", shown);
		run.Do("tap Back", "wait 2");
		Assert.Equal("Menu", run.Scenes);
	}

	[Fact]
	public void BackAfterComingFromARunGoesBackToTheRun()
	{
		using Run run = Open(Four, out _, "cameFromGame", "1");
		run.Do("tap Back", "wait 1.2");
		Assert.Equal("Loading", run.Scenes);
		// Having come from a run, Back goes through Loading with NextMenu 2 and resets
		// cameFromGame to 0.
		Assert.Equal(2, run.Int("NextMenu"));
		Assert.Equal(0, run.Int("cameFromGame"));
	}
}

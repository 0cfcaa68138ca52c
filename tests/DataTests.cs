/*
 * Checks the save store, the shipped config and SimpleJSON on their own. Mission texts written at
 * boot match the config and read back through EncryptedPlayerPrefs after a restart, while absent
 * keys give 0, the given default, an empty string or the text "null". The JSON parser keeps
 * nesting, escapes and raw number text; missing keys and out-of-range indexes give null.
 */
using SimpleJSON;
using Xunit;

// The rules the jobs rest on in the save store, the shipped config and SimpleJSON.
public class DataTests
{
	[Fact]
	public void MissionTextsComeFromTheShippedConfigAndLastAcrossStarts()
	{
		using Run run = new Run();
		run.Do("wait 1");
		string title = UnityEngine.PlayerPrefs.GetString("Mission1_Title");
		Assert.False(string.IsNullOrEmpty(title));
		Assert.NotEqual("null", title);
		Assert.Equal(title, ReadConfig.Instance.Content("NoviceTutorial"));
		run.Restart();
		run.Do("wait 1");
		Assert.Equal(title, EncryptedPlayerPrefs.GetString("Mission1_Title"));
	}

	[Fact]
	public void AbsentSavesAndTextsReadAsEmpty()
	{
		using Run run = new Run();
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("no such key"));
		Assert.Equal(7, EncryptedPlayerPrefs.GetInt("no such key", 7));
		Assert.Equal("", EncryptedPlayerPrefs.GetString("no such key"));
		Assert.Equal("null", ReadConfig.Instance.Content("no such key"));
		Assert.Equal("null", ReadConfig.Instance.GetShop("no such node", "price"));
		Assert.Equal("DoubleJump", ReadConfig.WordFormat("doubleJump"));
	}

	[Fact]
	public void JsonParsesNestingEscapesAndMissingParts()
	{
		JSONNode n = JSON.Parse("{\"a\": [1, {\"b\": \"x\\\"y\\u4e2d\\n\"}, true, null], \"c\": -2.5e1 }");
		Assert.Equal(4, n["a"].Count);
		Assert.Equal("1", (string)n["a"][0]);
		Assert.Equal("x\"y\u4e2d\n", (string)n["a"][1]["b"]);
		Assert.Equal("true", (string)n["a"][2]);
		// A JSON null converts to a null string, while true stays the text "true".
		Assert.Null((string)n["a"][3]);
		Assert.Equal("-2.5e1", n["c"].Value);
		Assert.Null(n["missing"]);
		Assert.Null(n["a"][9]);
	}
}

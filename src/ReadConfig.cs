/*
 * The game's texts and its products, read once from config.json, which ships inside the game.
 * "content" maps a text key to its text; "shop" and "gift" map a product node to its "name" (a
 * text key), "id" (the product id that restores echo back) and "price" (whole yuan).
 * Anything absent reads "null", which ShopItem takes as "keep the scene's text".
 */
using System.IO;
using SimpleJSON;

public class ReadConfig
{
	private static ReadConfig _Instance;

	private JSONNode root;

	private ReadConfig()
	{
		using (Stream stream = typeof(ReadConfig).Assembly.GetManifestResourceStream("config.json"))
		using (StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8))
		{
			root = JSON.Parse(reader.ReadToEnd());
		}
	}

	public static ReadConfig Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = new ReadConfig();
			}
			return _Instance;
		}
	}

	public virtual string Content(string key)
	{
		return Read(root["content"], key);
	}

	public virtual string GetShop(string node, string attr)
	{
		return Read(root["shop"][node], attr);
	}

	public virtual string GetGift(string node, string attr)
	{
		return Read(root["gift"][node], attr);
	}

	// An item reference ("doubleJump") to its node and text key ("DoubleJump").
	public static string WordFormat(string reference)
	{
		if (string.IsNullOrEmpty(reference))
		{
			return reference;
		}
		return char.ToUpperInvariant(reference[0]) + reference.Substring(1);
	}

	private static string Read(JSONNode table, string key)
	{
		string text = (table == null || key == null) ? null : (string)table[key];
		return text ?? "null";
	}
}

// Drives the program as the README starts it: the host on a fresh prefs folder, with typed commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Run : IDisposable
{
	public readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	readonly StringWriter output = new StringWriter();
	public Host Host;

	/// <summary>Starts on saves given as key, value pairs (whole numbers are saved as ints, the rest as strings).</summary>
	public Run(params string[] saved)
	{
		Directory.CreateDirectory(Prefs);
		for (int i = 0; i + 1 < saved.Length; i += 2)
			File.AppendAllText(Path.Combine(Prefs, "prefs.txt"), (int.TryParse(saved[i + 1], out _) ? "i" : "s") + "\t" + saved[i] + "\t" + Uri.EscapeDataString(saved[i + 1]) + "\n");
		Host = new Host(Prefs, output);
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public string Do(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string c in commands) Host.Run(c);
		return output.ToString().Substring(from);
	}

	public string All => output.ToString();
	public int Int(string key) => PlayerPrefs.GetInt(key);
	public string Scenes => string.Join(",", Engine.LoadedScenes);

	/// <summary>Starts again on the same saves, as a player reopening the game.</summary>
	public void Restart() { PlayerPrefs.Save(); Host = new Host(Prefs, output); }

	public void Dispose() { try { Directory.Delete(Prefs, true); } catch (IOException) { } }
}

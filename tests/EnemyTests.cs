using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class EnemyTests
{
	readonly ITestOutputHelper o;
	public EnemyTests(ITestOutputHelper o) { this.o = o; }
	static GameGod God => GameGod.instance;
	static Player P1 => God.player1;

	[Fact]
	public void Scratch()
	{
		using Run run = new Run("hasSave", "1", "saveMode", "1", "SP_Section", "8", "SP_specificSection", "3", "SP_player1Hearts", "3", "tutorial", "1");
		run.Do("wait 9");
		o.WriteLine(run.Scenes + " sections " + God.numberOfSections);
		Engine.BeginLoad();
		Enemies.Powers(P1);
		Engine.EndLoad();
		P1.StartCoroutine(P1.ActivatePower(4));
		for (int i = 0; i < 12; i++)
		{
			run.Do("touch 240 320", "release", "wait 0.5");
			o.WriteLine($"t={Time.time:F1} player {P1.myTransform.position} power {P1.currentPower} mines " + string.Join(" ", P1.mines.Select(m => m.placed + "@" + m.transform.position + m.collider.enabled + m.transform.lossyScale + m.transform.parent?.name)));
		}
		o.WriteLine(run.All.Substring(System.Math.Max(0, run.All.Length - 3000)));
	}
}

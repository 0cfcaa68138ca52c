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
		Transform planet = God.section.myPlanetoids[0].transform;
		Vector3 pos = Enemies.OnPlanet(planet, 0.5f, 180, 0, out Quaternion rot);
		SpacePirate p = Enemies.Pirate(God.section.transform, pos, rot);
		for (int i = 0; i < 20; i++)
		{
			run.Do("wait 0.5");
			o.WriteLine($"t={Time.time:F1} player {P1.myTransform.position} hearts {P1.heartsN} pirate {p.transform.position} active {p.gameObject.activeSelf}");
		}
		o.WriteLine(run.All.Substring(System.Math.Max(0, run.All.Length - 3000)));
	}
}

// The track laid as the rider goes, by the appearance rules, from a pool of pieces.
using System.Collections.Generic;
using System.Linq;
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteGenerator;
using InfiniteRunner.InfiniteObjects;
using InfiniteRunner.Player;
using UnityEngine;
using Xunit;

public class TrackTests : LevelSession
{
	/// <summary>
	/// Collects every object with exactly that name, active or not, so hidden pieces still count.
	/// </summary>
	static List<GameObject> All(string name)
	{
		return EngineHost.Objects.Where(g => g.name == name).ToList();
	}

	/// <summary>
	/// Counts only the objects that are active in the hierarchy.
	/// </summary>
	static int Active(string name)
	{
		return All(name).Count(g => g.activeInHierarchy);
	}

	[Fact]
	public void TheTrackIsLaidAheadAndItsPiecesComeBackFromBehind()
	{
		Level("level_E1_L5", 4);
		// The first platform, where the rider starts, is clear.
		Assert.DoesNotContain(EngineHost.Objects, g => g.activeInHierarchy && g.GetComponent<CollidableObject>() != null && g.transform.position.z < 20);
		Ride();
		// The road piece nearest the start is kept so its later position shows whether it was
		// reused.
		GameObject first = All("Road(Clone)").OrderBy(g => g.transform.position.z).First();
		Do("wait 12");
		float z = PlayerController.instance.transform.position.z;
		List<GameObject> roads = All("Road(Clone)");
		Assert.True(z > 180);
		// After 12 seconds, past z 180, every active road lies between 40 behind the rider and 220
		// ahead, and the farthest is at least 180 ahead.
		Assert.All(roads.Where(g => g.activeInHierarchy), g => Assert.InRange(g.transform.position.z, z - 40, z + 220));
		Assert.True(roads.Max(g => g.transform.position.z) >= z + 180);
		// Only 11 to 13 road objects exist in total, and the first one is among them beyond z 200.
		// This shows that pieces left behind are moved ahead rather than new ones created.
		Assert.InRange(roads.Count, 11, 13);
		Assert.Contains(first, roads);
		Assert.True(first.transform.position.z > 200);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void APowerUpAppearsOnlyOnceTheRiderHasUpgradedIt(int level)
	{
		Level("level_E1_L5", 1, d => { if (level > 0) d.UpgradePowerUp(0, (int)PowerUpTypes.Laser); });
		// Raising the horizon to 2000 lays a long stretch of track within one short wait.
		InfiniteObjectGenerator.instance.horizon = 2000;
		Do("wait 0.1");
		Assert.Equal(level > 0, Active("PowerUpLaser(Clone)") > 0);
		// The shield and magnet are never upgraded here, so neither may appear at either laser
		// level.
		Assert.Equal(0, Active("PowerUpShield(Clone)") + Active("PowerUpCoinMagnet(Clone)"));
	}

	[Fact]
	public void ABossOrADiggerComesAtMostOnceIn5000Units()
	{
		Level("level_E1_L5");
		// A 4900-unit horizon stays inside one 5000-unit span, so exactly one boss and one digger
		// are expected, alongside more than 20 goons.
		InfiniteObjectGenerator.instance.horizon = 4900;
		Do("wait 0.1");
		Assert.Equal(1, Active("Boss(Clone)"));
		Assert.Equal(1, Active("Digger(Clone)"));
		Assert.True(Active("Goon(Clone)") > 20);
	}

	[Fact]
	public void TheTutorialsPromptsComeOnceEachInTheirOrder()
	{
		Level("level_E1_L1");
		InfiniteObjectGenerator.instance.horizon = 1000;
		Do("wait 0.1");
		string[] steps = { "swipeLeft", "swipeRight", "swipeUp", "swipeDown", "attack", "goon" };
		for (int i = 0; i < steps.Length; i++)
		{
			List<GameObject> prompts = All("Tutorial" + steps[i] + "(Clone)");
			Assert.Single(prompts);
			// The prompts start at z 30 and are spaced 80 apart. For example, attack, at index 4,
			// sits at 30 + 80 × 4 = 350.
			Assert.Equal(30 + 80 * i, prompts[0].transform.position.z);
		}
	}
}

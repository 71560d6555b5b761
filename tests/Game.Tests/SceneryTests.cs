// The scenery: billboards facing the camera, the turning dish and sign, the seasonal
// materials and music, the ramp's jump and the road cracks.
using System;
using InfiniteRunner.Game;
using InfiniteRunner.Player;
using UnityEngine;
using Xunit;

public class SceneryTests : LevelSession
{
	/// <summary>
	/// Finds a scene object by its slash-separated path and returns its transform, so each
	/// assertion reads the pose at that moment.
	/// </summary>
	static Transform At(string path)
	{
		return Scenes.Find(path).transform;
	}

	[Fact]
	public void BillboardsFaceTheCameraAsItMovesAndTheDishAndWheelTurn()
	{
		Level("level_E1_L2");
		Ride();
		Do("wait 1");
		Transform camera = Camera.main.transform;
		// The flat billboard passes when its forward is the reverse of the camera's forward,
		// within 0.01, so it faces the camera squarely rather than aiming at its position.
		Assert.True(Vector3.Distance(-camera.forward, At("Scenery/Billboard").forward) < 0.01f);
		Vector3 toCamera = (camera.position - At("Scenery/TurningSign").position).normalized;
		// The turning sign instead points its forward at the camera's position, so the two
		// normalized vectors must nearly match.
		Assert.True(Vector3.Distance(toCamera, At("Scenery/TurningSign").forward) < 0.01f);
		// The angles are taken after one second of riding, so the next one-second wait measures
		// turning speed: about 10 degrees about y for the dish and about 90 about z for the wheel.
		float dish = At("Scenery/Dish").localEulerAngles.y, wheel = At("Scenery/TurningSign/Wheel").localEulerAngles.z;
		Do("wait 1");
		Assert.InRange(At("Scenery/Dish").localEulerAngles.y - dish, 9f, 11f);
		Assert.InRange(At("Scenery/TurningSign/Wheel").localEulerAngles.z - wheel, 85f, 95f);
	}

	[Theory]
	[InlineData(12, "Lights", "backgroundMusicChristmas")]
	[InlineData(11, "", "backgroundMusic")]
	public void DecemberBringsHolidayMaterialsAndMusic(int month, string lights, string music)
	{
		// The clock is replaced before the level loads, so the date the scene reads decides the
		// season. The 20th of month 12 gives the Lights variants, and month 11 the plain names.
		DataManager.now = () => new DateTime(2026, month, 20);
		Level("level_E1_L2");
		Ride();
		string material = Scenes.Find("Scenery/Building").GetComponent<Renderer>().material.name;
		// Either building material passes, with "Lights" appended in December and nothing appended
		// in November.
		Assert.Contains(material, new[] { "Brick" + lights, "Glass" + lights });
		Assert.Equal(music, AudioManagerInGame.instance.GetComponent<AudioSource>().clip.name);
	}

	[Fact]
	public void ARampLaunchesTheRiderBackOntoTheRoad()
	{
		Level("level_E1_L5", 4);
		Ride();
		Hit(Next("Ramp(Clone)", true));
		Do("wait 0.3");
		// 0.3 seconds after the ramp the rider is above 2 units and the run is still going, so the
		// ramp lifts the rider rather than ending the run. By 0.9 seconds the height is back to
		// exactly 0.
		Assert.True(PlayerController.instance.transform.position.y > 2f);
		Assert.True(GameManager.instance.IsRunning);
		Do("wait 0.6");
		Assert.Equal(0f, PlayerController.instance.transform.position.y);
	}
}

// A level's scene started as the example starts it, with the player's data set first where a test needs it.
using System;
using System.Linq;
using InfiniteRunner.Game;
using InfiniteRunner.Player;
using UnityEngine;

public abstract class LevelSession : Session, IDisposable
{
	/// <summary>A day outside December, unless a test sets its own: the season changes music and materials.</summary>
	protected LevelSession()
	{
		DataManager.now = () => new DateTime(2026, 6, 1, 12, 0, 0, DateTimeKind.Utc);
	}

	public new void Dispose()
	{
		DataManager.now = () => DateTime.UtcNow;
		base.Dispose();
	}

	/// <summary>
	/// Starts the level with the track's random numbers from seed. With setup, a first start gives
	/// the player's data to set, and the level starts again on that data, as it does from MAIN.
	/// </summary>
	protected void Level(string scene, int seed = 1, Action<DataManager> setup = null)
	{
		if (setup != null)
		{
			Start(scene);
			setup(DataManager.instance);
		}
		UnityEngine.Random.seed = seed;
		Start(scene);
	}

	/// <summary>Skips the story and waits out the countdown: the rider is on the move.</summary>
	protected void Ride()
	{
		Do("wait 0.5");
		Do("tap skipButtonObject");
		Do("wait 4.3");
	}

	/// <summary>The path of the nearest active object of that name ahead of the rider (or anywhere with behind).</summary>
	protected string Next(string name, bool behind = false)
	{
		float z = behind ? float.MinValue : PlayerController.instance.transform.position.z;
		return Scenes.PathOf(EngineHost.Objects.Where(g => g.activeInHierarchy && g.name == name && g.transform.position.z >= z).OrderBy(g => g.transform.position.z).First());
	}

	/// <summary>The rider runs into the object at that path.</summary>
	protected void Hit(string path)
	{
		Do("send " + path + " OnTriggerEnter " + PlayerController.instance.name);
	}

	/// <summary>The rider runs into a wall or a pit, and the screen fades to the revive offer.</summary>
	protected void Crash()
	{
		Hit(Scenes.PathOf(EngineHost.Objects.First(g => g.activeInHierarchy && (g.name == "Wall(Clone)" || g.name == "Pit(Clone)"))));
		Do("wait 0.6");
	}

	/// <summary>The number an object shows.</summary>
	protected int Number(string path)
	{
		return int.Parse(Shown(path).Trim('"'));
	}
}

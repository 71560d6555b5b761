// Starts a scene the way the example does, in a data folder of the test's own, and runs commands on it.
using System;
using System.IO;
using System.Linq;
using InfiniteRunner.Game;
using Parse;
using Soomla.Store;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Session : IDisposable
{
	protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected Session()
	{
		EngineHost.DataPath = DataFolder;
		ParseClient.DataFolder = Path.Combine(DataFolder, "parse-server");
		EngineHost.Exceptions.Clear();
		DataManager.now = () => DateTime.UtcNow;
		SoomlaStore.TestPayNextMarketPurchase = false;
	}

	/// <summary>The player's data of the running scene.</summary>
	protected static DataManager Data { get { return DataManager.instance; } }

	/// <summary>A player who has been at that tutorial step since the last start: MAIN started again after setting it.</summary>
	protected void StartAt(TutorialIntroState state)
	{
		Start("MAIN");
		Data.setTutorialIntroState(state);
		Start("MAIN");
	}

	/// <summary>Loads a scene (a new start of the program when it is MAIN again).</summary>
	protected void Start(string scene)
	{
		Assert.True(Host.Start(scene));
	}

	/// <summary>Runs one of the example's commands; an error it prints fails the test.</summary>
	protected string[] Do(string command)
	{
		string[] output = Host.Execute(command).ToArray();
		Assert.DoesNotContain(output, line => line.StartsWith("error:"));
		return output;
	}

	/// <summary>What an object shows, as look prints it, or null when it shows nothing.</summary>
	protected string Shown(string path)
	{
		string line = Host.Execute("look").FirstOrDefault(l => l.StartsWith(path + ": "));
		return line?.Substring(path.Length + 2);
	}

	public void Dispose()
	{
		Assert.Empty(EngineHost.Exceptions);
		try { Directory.Delete(DataFolder, true); } catch (IOException) { }
	}
}

// The example plays the host engine's part and no more: it builds the named scene in code (Scenes),
// runs its frames, delivers the player's taps and swipes and the trigger hits that stand in for
// physics, and prints what is on screen.
//   dotnet run --project example -- [SCENE] [--data DIR] [--seed N]
// Commands, one a line: tap [NAME] | swipe DIRECTION | send PATH TRIGGER COLLIDER | wait SECONDS | look | quit
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string scene = "MAIN";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length) EngineHost.DataPath = Path.GetFullPath(args[++i]);
			else if (args[i] == "--seed" && i + 1 < args.Length) UnityEngine.Random.seed = int.Parse(args[++i]);
			else scene = args[i];
		}
		if (!Host.Start(scene)) return 1;
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			foreach (string output in Host.Execute(line)) Console.WriteLine(output);
		}
		return 0;
	}
}

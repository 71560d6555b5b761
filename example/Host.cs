// The host's side of a session: starts a scene, then runs the player's commands on it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	public const float FrameTime = 1f / 30f;

	/// <summary>Loads the scene and runs its first frame.</summary>
	public static bool Start(string scene)
	{
		EngineHost.SceneBuilder = Scenes.Build;
		if (!EngineHost.LoadScene(scene)) return false;
		EngineHost.Frame(FrameTime);
		return true;
	}

	/// <summary>Runs one command: tap NAME, send PATH METHOD [ARG], wait SECONDS or look; returns what it prints.</summary>
	public static IEnumerable<string> Execute(string line)
	{
		string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return new string[0];
		switch (words[0])
		{
			case "look":
				return Scenes.Look().ToList();
			case "wait":
				if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) return new[] { "error: wait SECONDS" };
				Wait(seconds);
				return new string[0];
			case "tap":
				if (words.Length < 2) return new[] { "error: tap NAME" };
				return Deliver(Scenes.FindButton(words[1]), "OnClick", null, words[1]);
			case "send":
				if (words.Length < 3) return new[] { "error: send PATH METHOD [ARG]" };
				return Deliver(Scenes.Find(words[1]), words[2], words.Length > 3 ? words[3] : null, words[1]);
			default:
				return new[] { "error: unknown command '" + words[0] + "'" };
		}
	}

	/// <summary>Runs the frames of that much time.</summary>
	public static void Wait(float seconds)
	{
		for (float t = 0; t < seconds; t += FrameTime) Frame();
	}

	// A scene loaded at the end of a frame is first drawn after its Start: run that frame too.
	static void Frame()
	{
		string scene = EngineHost.CurrentScene;
		EngineHost.Frame(FrameTime);
		if (EngineHost.CurrentScene != scene) EngineHost.Frame(FrameTime);
	}

	static IEnumerable<string> Deliver(GameObject target, string method, string arg, string name)
	{
		if (target == null) return new[] { "error: no active object '" + name + "'" };
		if (!Scenes.TryMessage(target, method, arg, out object value)) return new[] { "error: '" + name + "' has no " + method + (arg == null ? "" : "(" + arg + ")") };
		EngineHost.Run(() => target.SendMessage(method, value));
		Frame();
		return new string[0];
	}
}

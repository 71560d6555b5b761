// The host's side of a session: starts a scene, then runs the player's commands on it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	public const float FrameTime = 1f / 30f;

	// Where on the screen (in pixels) a touch starts, and how far a swipe travels.
	const float TouchX = 320f, TouchY = 480f, SwipeLength = 300f;

	// A swipe's direction on the screen (y grows upwards).
	static readonly Dictionary<string, Vector2> Swipes = new Dictionary<string, Vector2>
	{
		{ "left", new Vector2(-1f, 0f) }, { "right", new Vector2(1f, 0f) }, { "up", new Vector2(0f, 1f) }, { "down", new Vector2(0f, -1f) },
	};

	/// <summary>Loads the scene and runs its first frame.</summary>
	public static bool Start(string scene)
	{
		EngineHost.SceneBuilder = Scenes.Build;
		if (!EngineHost.LoadScene(scene)) return false;
		EngineHost.Frame(FrameTime);
		return true;
	}

	/// <summary>Runs one command: tap [NAME], swipe DIRECTION, send PATH TRIGGER COLLIDER, wait SECONDS or look; returns what it prints.</summary>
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
				if (words.Length < 2) return Press(new Vector2(0f, 0f), TouchPhase.Began, TouchPhase.Ended);
				return Deliver(Scenes.FindButton(words[1]), "OnClick", null, words[1]);
			case "swipe":
				if (words.Length < 2 || !Swipes.TryGetValue(words[1], out Vector2 direction)) return new[] { "error: swipe left|right|up|down" };
				return Press(direction * SwipeLength, TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended);
			case "send":
				// Only the engine's own messages: the trigger hits that stand in for physics.
				if (words.Length < 4 || words[2] != "OnTriggerEnter" && words[2] != "OnTriggerExit") return new[] { "error: send PATH OnTriggerEnter|OnTriggerExit COLLIDER" };
				return Deliver(Scenes.Find(words[1]), words[2], words[3], words[1]);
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

	/// <summary>One touch on the screen, a frame a phase: it begins, then moves by travel and ends there; then the frame that shows what it did.</summary>
	static IEnumerable<string> Press(Vector2 travel, params TouchPhase[] phases)
	{
		foreach (TouchPhase phase in phases)
		{
			Vector2 position = phase == TouchPhase.Began ? new Vector2(TouchX, TouchY) : new Vector2(TouchX + travel.x, TouchY + travel.y);
			EngineHost.Touches.Add(new Touch { phase = phase, position = position });
			Frame();
			EngineHost.Touches.Clear();
		}
		Frame();
		return new string[0];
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

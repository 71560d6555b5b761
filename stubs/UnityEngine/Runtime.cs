// Stand-in for the Unity engine (UnityEngine), not the engine itself: application, time, logging,
// resources, input and settings. Loaded resources are blank placeholders (the game's art is not here),
// touches are the ones the host sets, and physics queries hit nothing.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isPlaying { get { return true; } }

		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(EngineHost.DataPath);
				return EngineHost.DataPath;
			}
		}

		/// <summary>The named scene replaces this one at the end of the frame.</summary>
		public static void LoadLevel(string name) { EngineHost.RequestLoad(name); }

		/// <summary>The scene is switched at the end of a frame once allowSceneActivation is true.</summary>
		public static AsyncOperation LoadLevelAsync(string levelName) { return EngineHost.RequestLoadAsync(levelName); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		internal static float fixedDeltaTime = 0.02f;
		internal static int frameCount;
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>
		/// A placeholder asset of that name: the game's art is not here. A GameObject holds a sprite
		/// named after it, as the game's prefabs are made of sprites.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.Name + ":" + path;
			if (!loaded.TryGetValue(key, out Object asset))
			{
				asset = systemTypeInstance == typeof(GameObject) ? EngineHost.CreateAsset(path) : (Object)Activator.CreateInstance(systemTypeInstance, true);
				if (asset is GameObject g) g.AddComponent<tk2dSprite>().SetSprite(path);
				asset.name = path;
				loaded[key] = asset;
			}
			return asset;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	/// <summary>The touches on the screen: those the host sets in EngineHost.Touches (none by default).</summary>
	public static class Input
	{
		public static int touchCount { get { return EngineHost.Touches.Count; } }

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= EngineHost.Touches.Count) throw new ArgumentException("Index out of bounds.");
			return EngineHost.Touches[index];
		}
	}

	public struct RaycastHit
	{
		public Transform transform { get; set; }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		/// <summary>The built-in layers keep Unity's numbers; each other name gets the next free user layer.</summary>
		public static int NameToLayer(string layerName)
		{
			int index = names.IndexOf(layerName);
			if (index >= 0) return index;
			names.Add(layerName);
			return names.Count - 1;
		}
	}

	public static class QualitySettings
	{
		static int level = 3;
		public static void IncreaseLevel(bool applyExpensiveChanges) { level = Math.Min(level + 1, 5); }
		public static void DecreaseLevel(bool applyExpensiveChanges) { level = Math.Max(level - 1, 0); }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, object> globals = new Dictionary<string, object>();
		public static void SetGlobalFloat(string propertyName, float value) { globals[propertyName] = value; }
		public static void SetGlobalVector(string propertyName, Vector4 vec) { globals[propertyName] = vec; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type requiredComponent;
		public RequireComponent(Type requiredComponent) { this.requiredComponent = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}

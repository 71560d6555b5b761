// Stand-in for the Unity engine (UnityEngine), not the engine itself: the built-in components the
// game's scripts use. They hold their values; nothing is drawn, played, animated or simulated.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum Space { World, Self }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		/// <summary>No physics here: the collider's own position stands for its bounds.</summary>
		public Vector3 ClosestPointOnBounds(Vector3 position) { return transform.position; }
	}

	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
	}

	public class Material : Object { }

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
	}

	public class MeshRenderer : Renderer { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool isPlaying { get; private set; }
		public bool loop { get; set; }
		public float pitch { get; set; } = 1f;
		public float volume { get; set; } = 1f;
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		/// <summary>The first active, enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in EngineHost.Objects)
				{
					Camera c = g.GetComponent<Camera>();
					if (c != null && c.enabled && g.activeInHierarchy && g.tag == "MainCamera") return c;
				}
				return null;
			}
		}
	}

	[Serializable]
	public class AnimationState
	{
		public string name;
		public WrapMode wrapMode { get; set; }
		public float speed { get; set; } = 1f;
		public int layer { get; set; }
		public float time { get; set; }
		/// <summary>The clips are not here: each placeholder clip lasts one second.</summary>
		public float length { get; set; } = 1f;
		internal bool playing;
	}

	/// <summary>Legacy animation: clips by name (made on first use), which of them play; time does not run.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();

		public WrapMode wrapMode { get; set; }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = states.Find(x => x.name == name);
				if (s == null)
				{
					s = new AnimationState { name = name };
					states.Add(s);
				}
				return s;
			}
		}

		public bool Play() { return states.Count > 0 && Play(states[0].name); }

		public bool Play(string animation)
		{
			Stop();
			AnimationState s = this[animation];
			s.time = 0f;
			s.playing = true;
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
		public bool IsPlaying(string name) { return this[name].playing; }
		public void Stop() { foreach (AnimationState s in states) s.playing = false; }
		public void Stop(string name) { this[name].playing = false; }
		public void Rewind(string name) { this[name].time = 0f; }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
	}

	/// <summary>Holds the parameters the scripts set; there is no state machine.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public float speed { get; set; } = 1f;
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetTrigger(string name) { parameters[name] = true; }
	}
}

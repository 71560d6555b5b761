// Stand-in for the Unity engine (UnityEngine), not the engine itself: EngineHost plays the engine's
// player loop for whoever hosts the game (the example, the tests). It keeps the scene's objects,
// calls Awake, OnEnable, Start, FixedUpdate, Update, OnDisable and OnDestroy, resumes coroutines,
// runs task continuations on the frame loop, destroys objects at the end of the frame and switches
// scenes through SceneBuilder. It draws nothing and simulates no physics beyond moving a rigidbody by
// its velocity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class EngineHost
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static readonly FrameScheduler scheduler = new FrameScheduler();
		static int loading;
		static float fixedTime;
		static string pendingScene;
		static AsyncOperation pendingOperation;

		/// <summary>The player's data folder (Application.persistentDataPath).</summary>
		public static string DataPath = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "gamedata");

		/// <summary>Builds the named scene's objects; false when there is no such scene.</summary>
		public static Func<string, bool> SceneBuilder;

		public static string CurrentScene { get; private set; }

		/// <summary>The touches on the screen in the frames to come, set by the host: what Input reads.</summary>
		public static readonly List<Touch> Touches = new List<Touch>();

		/// <summary>Exceptions thrown by script callbacks and coroutines (logged; the frame goes on).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// <summary>The scene's objects, in creation order.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => g.inScene && !g.destroyed); } }

		/// <summary>Runs an action as the engine's main thread does: task continuations it starts run on the frame loop.</summary>
		public static void Run(Action action)
		{
			scheduler.mainThread = Thread.CurrentThread;
			Task task = new Task(action);
			task.RunSynchronously(scheduler);
			if (task.IsFaulted) throw task.Exception.InnerException;
		}

		/// <summary>Makes an object outside the scene, as a prefab or loaded resource is.</summary>
		public static GameObject CreateAsset(string name) { return new GameObject(name, false); }

		/// <summary>While a scene is being put together its scripts get no callbacks; at the end, Awake and OnEnable run in creation order.</summary>
		internal static void BeginLoad() { loading++; }

		internal static void EndLoad()
		{
			if (--loading > 0) return;
			foreach (GameObject g in objects.ToArray()) RefreshOwn(g);
		}

		/// <summary>Replaces the scene at once with the named one.</summary>
		public static bool LoadScene(string name)
		{
			bool built = false;
			Run(() => built = SwitchScene(name));
			return built;
		}

		/// <summary>Runs one frame of dt seconds.</summary>
		public static void Frame(float dt)
		{
			Run(() => RunFrame(dt));
		}

		static void RunFrame(float dt)
		{
			Time.frameCount++;
			// dt is taken as given, so a long frame adds all of it to Time.time and runs every
			// FixedUpdate round the accumulated time allows (a one-second frame with a
			// fixedDeltaTime of 0.02 runs about fifty). Unity instead clamps Time.deltaTime to
			// Time.maximumDeltaTime, which also limits that catch-up.
			Time.deltaTime = dt;
			Time.time += Time.deltaTime;

			foreach (MonoBehaviour mb in LiveScripts())
			{
				if (mb.live && !mb.started)
				{
					mb.started = true;
					Call(mb, "Start");
				}
			}

			fixedTime += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour mb in LiveScripts()) if (mb.live && mb.started) Call(mb, "FixedUpdate");
				// The one piece of physics: a rigidbody moves by its velocity (no gravity, no collisions).
				foreach (GameObject g in Objects.Where(o => o.activeInHierarchy).ToList())
				{
					Rigidbody body = g.GetComponent<Rigidbody>();
					if (body != null) g.transform.position += body.velocity * Time.fixedDeltaTime;
				}
			}
			Time.deltaTime = frameDelta;

			foreach (MonoBehaviour mb in LiveScripts()) if (mb.live && mb.started) Call(mb, "Update");
			scheduler.RunQueued();
			Coroutines.Step(false);
			Coroutines.Step(true);
			scheduler.RunQueued();

			foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
			toDestroy.Clear();
			objects.RemoveAll(g => g.destroyed);

			if (pendingOperation != null && pendingOperation.allowSceneActivation)
			{
				AsyncOperation op = pendingOperation;
				pendingOperation = null;
				pendingScene = null;
				if (SwitchScene(op.sceneName))
				{
					op.isDone = true;
				}
			}
			else if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				SwitchScene(name);
			}
		}

		internal static void RequestLoad(string name) { pendingScene = name; }

		internal static AsyncOperation RequestLoadAsync(string name)
		{
			// The switch happens at the end of the same frame that asked for it, or of a later one
			// while allowSceneActivation is false. The operation has no progress value, whereas
			// Unity loads over later frames and reports progress on its AsyncOperation.
			pendingOperation = new AsyncOperation { sceneName = name };
			return pendingOperation;
		}

		static bool SwitchScene(string name)
		{
			if (SceneBuilder == null) return false;
			foreach (GameObject g in objects.ToArray()) if (g.inScene && g.transform.parent == null) DestroyNow(g);
			objects.Clear();
			toDestroy.Clear();
			Coroutines.Clear();
			BeginLoad();
			bool built;
			try
			{
				built = SceneBuilder(name);
			}
			finally
			{
				CurrentScene = name;
				EndLoad();
			}
			if (!built) Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return built;
		}

		static IEnumerable<MonoBehaviour> LiveScripts()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
			{
				if (!g.inScene || g.destroyed || !g.activeInHierarchy) continue;
				foreach (Component c in g.Components) if (c is MonoBehaviour mb && mb.live) scripts.Add(mb);
			}
			return scripts;
		}

		internal static void Register(GameObject g) { objects.Add(g); }

		internal static void Reparented(GameObject g)
		{
			Transform p = g.transform.parent;
			bool scene = p == null ? g.inScene : p.gameObject.inScene;
			if (scene != g.inScene) SetInScene(g, scene);
			RefreshTree(g);
		}

		static void SetInScene(GameObject g, bool scene)
		{
			g.inScene = scene;
			foreach (Transform child in g.transform.children) SetInScene(child.gameObject, scene);
		}

		internal static void RefreshTree(GameObject g)
		{
			RefreshOwn(g);
			foreach (Transform child in g.transform.children.ToArray()) RefreshTree(child.gameObject);
		}

		static void RefreshOwn(GameObject g)
		{
			foreach (Component c in g.Components.ToArray()) if (c is MonoBehaviour mb) Refresh(mb);
		}

		/// <summary>Brings a script's Awake/OnEnable/OnDisable state in line with its object and its enabled flag.</summary>
		internal static void Refresh(MonoBehaviour mb)
		{
			if (loading > 0 || mb.destroyed) return;
			GameObject g = mb.gameObject;
			bool running = g.inScene && !g.destroyed && g.activeInHierarchy;
			if (!running)
			{
				Coroutines.Stop(mb, c => true);
				if (mb.live)
				{
					mb.live = false;
					Call(mb, "OnDisable");
				}
				return;
			}
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
				if (mb.destroyed || !g.activeInHierarchy) return;
			}
			if (mb.enabledFlag && !mb.live)
			{
				mb.live = true;
				Call(mb, "OnEnable");
			}
			else if (!mb.enabledFlag && mb.live)
			{
				mb.live = false;
				Call(mb, "OnDisable");
			}
		}

		internal static void Destroy(Object obj, bool now)
		{
			if (obj == null) return;
			if (now) DestroyNow(obj);
			else if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in g.Components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				Transform p = g.transform.parent;
				if (p != null) p.children.Remove(g.transform);
				g.transform.destroyed = true;
				g.destroyed = true;
			}
			else if (obj is Component c)
			{
				if (c is Transform)
				{
					DestroyNow(c.gameObject);
					return;
				}
				if (c is MonoBehaviour mb)
				{
					Coroutines.Stop(mb, x => true);
					if (mb.live)
					{
						mb.live = false;
						Call(mb, "OnDisable");
					}
					if (mb.awoken) Call(mb, "OnDestroy");
				}
				c.gameObject.Components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		internal static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject g in Objects)
			{
				if (g is T asT) return asT;
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.Components) if (c is T found && !c.destroyed) return found;
			}
			return null;
		}

		/// <summary>The most derived method of that name, of any visibility, taking no parameter (or one, when allowed).</summary>
		internal static MethodInfo FindMethod(Type type, string name, bool oneParameter = false)
		{
			var key = (type, name, oneParameter);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && (m.GetParameters().Length == 0 || oneParameter && m.GetParameters().Length == 1));
			}
			methods[key] = found;
			return found;
		}

		static void Call(MonoBehaviour mb, string callback)
		{
			MethodInfo m = FindMethod(mb.GetType(), callback);
			// The callback's return value is dropped. A Start written as an IEnumerator therefore
			// only makes its enumerator, and its body never runs, unlike Unity, which runs such a
			// Start as a coroutine.
			if (m != null) Invoke(mb, m, null);
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
				return null;
			}
		}

		internal static void LogException(Exception e)
		{
			Exceptions.Add(e);
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
		}

		// Task continuations that the game's scripts start (Parse's ContinueWith) run here, on the frame loop.
		sealed class FrameScheduler : TaskScheduler
		{
			readonly Queue<Task> queue = new Queue<Task>();
			internal Thread mainThread;

			protected override void QueueTask(Task task) { lock (queue) queue.Enqueue(task); }

			protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
			{
				return Thread.CurrentThread == mainThread && TryExecuteTask(task);
			}

			protected override IEnumerable<Task> GetScheduledTasks() { lock (queue) return queue.ToArray(); }

			internal void RunQueued()
			{
				while (true)
				{
					Task next;
					lock (queue)
					{
						if (queue.Count == 0) return;
						next = queue.Dequeue();
					}
					TryExecuteTask(next);
					if (next.IsFaulted) LogException(next.Exception.InnerException);
				}
			}
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waitingFor;
		internal float resumeAt;
		internal bool endOfFrame, done;
		internal int yieldedFrame;
		internal bool yieldedAtEnd;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	/// <summary>Coroutines: yield null, WaitForSeconds (game time), WaitForEndOfFrame, a nested coroutine or IEnumerator, an AsyncOperation.</summary>
	static class Coroutines
	{
		static readonly List<Coroutine> running = new List<Coroutine>();
		static bool stepAtEnd;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			running.Add(c);
			Advance(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (c.owner == owner && match(c)) Finish(c);
			}
		}

		internal static void Clear()
		{
			foreach (Coroutine c in running.ToArray()) Finish(c);
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			running.Remove(c);
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				EngineHost.LogException(e);
				more = false;
			}
			if (!more || c.done)
			{
				Finish(c);
				return;
			}
			object y = c.routine.Current;
			c.yieldedFrame = Time.frameCount;
			c.yieldedAtEnd = stepAtEnd;
			c.endOfFrame = y is WaitForEndOfFrame;
			c.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
			if (y is IEnumerator nested) y = Start(c.owner, nested, null);
			c.waitingFor = y is Coroutine || y is AsyncOperation ? y : null;
		}

		internal static void Step(bool atEnd)
		{
			stepAtEnd = atEnd;
			foreach (Coroutine c in running.ToArray())
			{
				if (c.done || c.endOfFrame != atEnd) continue;
				if (c.yieldedFrame == Time.frameCount && (!atEnd || c.yieldedAtEnd)) continue;
				if (c.resumeAt > Time.time) continue;
				if (c.waitingFor is Coroutine child && !child.done) continue;
				if (c.waitingFor is AsyncOperation op && !op.isDone) continue;
				Advance(c);
			}
			stepAtEnd = false;
		}
	}

	/// <summary>Instantiate: a copy of an object's hierarchy and components, with their serialized field values.</summary>
	static class Cloner
	{
		static readonly object Skip = new object();

		internal static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				// An Object that is neither a GameObject nor a component comes back as a fresh
				// instance of its type carrying only the new name. Unity's Instantiate copies that
				// object's serialized data as well.
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			EngineHost.BeginLoad();
			GameObject clone;
			try
			{
				clone = CopyTree(source, map, pairs);
				clone.name = source.name + "(Clone)";
				foreach (var (from, to) in pairs) CopyFields(from, to, map);
			}
			finally
			{
				EngineHost.EndLoad();
			}
			return original is GameObject ? clone : map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			GameObject copy = new GameObject(source.name);
			copy.activeFlag = source.activeFlag;
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.Components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.go = copy;
				copy.Components.Add(cc);
				map[c] = cc;
				pairs.Add((c, cc));
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CopyTree(child.gameObject, map, pairs);
				childCopy.transform.parentT = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		// The engine's own components (and the plug-ins' stand-ins) keep all their state; a game
		// script keeps its public and [SerializeField] fields, as Unity serializes them.
		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabledFlag = b.enabledFlag;
			for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					object value = CloneValue(f.GetValue(from), map, 0);
					if (value != Skip) f.SetValue(to, value);
				}
			}
		}

		static object CloneValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			Type t = value.GetType();
			if (t.IsValueType || t == typeof(string)) return value;
			if (depth > 7) return Skip;
			if (value is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object v = CloneValue(a.GetValue(i), map, depth + 1);
					copy.SetValue(v == Skip ? null : v, i);
				}
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
				{
					object v = CloneValue(item, map, depth + 1);
					copy.Add(v == Skip ? null : v);
				}
				return copy;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t))
			{
				// Like Unity's serializer, a class without a parameterless constructor is still copied.
				object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !f.IsPublic && !f.IsDefined(typeof(SerializeField), false) && t.Assembly != typeof(Object).Assembly) continue;
					object v = CloneValue(f.GetValue(value), map, depth + 1);
					if (v != Skip) f.SetValue(copy, v);
				}
				return copy;
			}
			return Skip;
		}
	}
}

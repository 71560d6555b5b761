// The host's part of the scenes: Unity would load each scene from a file made in its editor; here each
// one is built in code from the game's own scripts, on the objects the scripts expect to find. Every
// object field a scene would fill and that is left empty gets a fresh blank object (holding the tk2d
// sprite and text the scripts look up); prefab fields get an object with the script the code looks for
// on its instances. Inspector values are given only where a job needs them. No art: names only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using InfiniteRunner.Game;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class Scenes
{
	/// <summary>Builds the named scene; false when there is no such scene.</summary>
	public static bool Build(string name)
	{
		if (name == "MAIN") BuildMain();
		else if (name.StartsWith("level_")) BuildLevel(name);
		else return false;
		return true;
	}

	// Components a blank object needs beyond its sprite and text, by the field that holds it.
	static readonly Dictionary<string, Type[]> Extra = new Dictionary<string, Type[]>
	{
		{ "garageButton", new[] { typeof(BoxCollider) } },
		{ "loadingPanel", new[] { typeof(Animator) } },
		{ "storePanelScrollable", new[] { typeof(tk2dUIScrollableArea) } },
		{ "scrollView", new[] { typeof(tk2dUIScrollableArea) } },
		{ "storeTab1", new[] { typeof(tk2dSlicedSprite) } },
		{ "storeTab2", new[] { typeof(tk2dSlicedSprite) } },
		{ "storeBack1", new[] { typeof(tk2dSlicedSprite) } },
		{ "storeBack3", new[] { typeof(tk2dSlicedSprite) } },
		{ "inGameAimPanel", new[] { typeof(tk2dSlicedSprite) } },
		{ "textBoxTallAnswer1back", new[] { typeof(tk2dTiledSprite) } },
		{ "textBoxTallAnswer2back", new[] { typeof(tk2dTiledSprite) } },
		{ "textBoxTallAnswer3back", new[] { typeof(tk2dTiledSprite) } },
		{ "playerObject", new[] { typeof(MeshRenderer) } },
		{ "biker1Object", new[] { typeof(MeshRenderer) } },
		{ "biker2Object", new[] { typeof(MeshRenderer) } },
		{ "baseObject", new[] { typeof(Animation) } },
		{ "leftArm", new[] { typeof(Animation) } },
		{ "middleArm", new[] { typeof(Animation) } },
		{ "rightArm", new[] { typeof(Animation) } },
	};

	/// <summary>An object with the given components, under parent (or at the root).</summary>
	static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		foreach (Type t in components) if (g.GetComponent(t) == null) g.AddComponent(t);
		return g;
	}

	static T Script<T>(string name, Transform parent = null) where T : Component
	{
		return Obj(name, parent, typeof(T)).GetComponent<T>();
	}

	/// <summary>A blank object: it shows a sprite or a text once the scripts give it one.</summary>
	static GameObject Blank(string name, Transform parent)
	{
		GameObject g = Obj(name, parent, typeof(tk2dSprite), typeof(tk2dTextMesh));
		if (Extra.TryGetValue(name, out Type[] extra)) foreach (Type t in extra) g.AddComponent(t);
		return g;
	}

	/// <summary>An object outside the scene, as a prefab is: the scripts instantiate it.</summary>
	static GameObject Asset(string name, params Type[] components)
	{
		GameObject g = EngineHost.CreateAsset(name);
		foreach (Type t in components) if (g.GetComponent(t) == null) g.AddComponent(t);
		return g;
	}

	/// <summary>A prefab whose scripts' empty fields are filled.</summary>
	static GameObject Prefab(string name, params Type[] components)
	{
		GameObject g = Asset(name, components);
		FillTree(g);
		return g;
	}

	/// <summary>Fills the empty fields of every game script in an object and its children.</summary>
	static void FillTree(GameObject g)
	{
		foreach (MonoBehaviour mb in g.GetComponentsInChildren<MonoBehaviour>(true))
		{
			if (mb.GetType().Assembly == typeof(DataManager).Assembly) Fill(mb);
		}
	}

	static IEnumerable<FieldInfo> SceneFields(Type type)
	{
		for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
				yield return f;
			}
		}
	}

	/// <summary>
	/// Gives every scene field of a script that is still empty what a scene would hold: blank objects
	/// (under blanks, or the script's own object), empty arrays and strings, new data objects.
	/// </summary>
	static void Fill(Component script, Transform blanks = null)
	{
		Transform parent = blanks ?? script.transform;
		foreach (FieldInfo f in SceneFields(script.GetType()))
		{
			object value = f.GetValue(script);
			if (value is Object o ? o != null : value != null) continue;
			Type t = f.FieldType;
			// Hidden fields are still serialized, but a scene can't point them at its objects.
			if (f.IsDefined(typeof(HideInInspector), false) && typeof(Object).IsAssignableFrom(t)) continue;
			if (t == typeof(GameObject)) f.SetValue(script, Blank(f.Name, parent));
			else if (t == typeof(Transform)) f.SetValue(script, Blank(f.Name, parent).transform);
			else if (typeof(Component).IsAssignableFrom(t))
			{
				GameObject g = Blank(f.Name, parent);
				Component c = g.GetComponent(t) ?? g.AddComponent(t);
				if (c is MonoBehaviour && t.Assembly != typeof(Object).Assembly && t.Assembly != typeof(tk2dSprite).Assembly) Fill(c);
				f.SetValue(script, c);
			}
			else if (t == typeof(string)) f.SetValue(script, "");
			else if (t.IsArray) f.SetValue(script, Array.CreateInstance(t.GetElementType(), 0));
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(script, Activator.CreateInstance(t));
			else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)) f.SetValue(script, Activator.CreateInstance(t));
		}
	}

	/// <summary>Gives each clip of a sound manager a placeholder named after its field (the sounds are not here).</summary>
	static void Clips(Component audio)
	{
		foreach (FieldInfo f in audio.GetType().GetFields())
		{
			if (f.FieldType == typeof(AudioClip)) f.SetValue(audio, new AudioClip { name = f.Name });
		}
	}

	static void Set(Component script, string field, object value)
	{
		FieldInfo f = script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (f == null) throw new ArgumentException(script.GetType().Name + " has no field " + field);
		f.SetValue(script, value);
	}

	static GameObject Get(Component script, string field)
	{
		object v = script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(script);
		return v is Component c ? c.gameObject : (GameObject)v;
	}

	/// <summary>A 2D Toolkit button on the object: a tap on it sends the message to the script's object.</summary>
	static void Button(GameObject button, Component target, string message)
	{
		tk2dButton b = button.AddComponent<tk2dButton>();
		b.targetObject = target.gameObject;
		b.messageName = message;
	}

	/// <summary>The pop-up both scenes have: OK on its single and left buttons, Cancel on its right one.</summary>
	static PopUpGUIController PopUp()
	{
		PopUpGUIController popup = Script<PopUpGUIController>("PopUp");
		Fill(popup);
		Art(popup, "singleButton", "PopUp_Button", "leftButton", "PopUp_ButtonLeft", "rightButton", "PopUp_ButtonRight");
		Button(popup.singleButton, popup, "buttonOKPressed");
		Button(popup.leftButton, popup, "buttonOKPressed");
		Button(popup.rightButton, popup, "buttonCancelPressed");
		return popup;
	}

	/// <summary>The IAP store both scenes have: a row per item, with its buy button.</summary>
	static IAPStore Store()
	{
		IAPStore store = Script<IAPStore>("IAPStore");
		store.storeItemsPrefab = Prefab("StoreItem", typeof(IAPStoreItem));
		IAPStoreItem row = store.storeItemsPrefab.GetComponent<IAPStoreItem>();
		Art(row, "buyButton", "Button_Buy", "shareButton", "Button_Share", "ownedButton", "Button_Owned");
		Button(row.buyButton, row, "buyItem");
		row.ownedButton.SetActive(false);
		Fill(store);
		return store;
	}

	/// <summary>A button of each click type under the object that holds it on screen (none where that is null).</summary>
	static void Buttons<TReceiver, TClick>(Func<TClick, GameObject> holder) where TReceiver : MonoBehaviour where TClick : struct, Enum
	{
		foreach (TClick click in Enum.GetValues(typeof(TClick)))
		{
			GameObject parent = holder(click);
			if (parent == null) continue;
			TReceiver receiver = Script<TReceiver>(click.ToString(), parent.transform);
			Set(receiver, "clickType", click);
		}
	}

	// ---- What the host shows and where it delivers taps ----

	/// <summary>The path of an object from its root; same-named siblings get their index, as in a[2].</summary>
	public static string PathOf(GameObject g)
	{
		string name = g.name;
		Transform p = g.transform.parent;
		IEnumerable<Transform> siblings = p != null ? p.Cast<Transform>() : EngineHost.Objects.Where(o => o.transform.parent == null).Select(o => o.transform);
		List<Transform> same = siblings.Where(s => s.gameObject.name == name).ToList();
		if (same.Count > 1) name += "[" + same.IndexOf(g.transform) + "]";
		return p == null ? name : PathOf(p.gameObject) + "/" + name;
	}

	/// <summary>Each active object that shows a text or a sprite, with what it shows.</summary>
	public static IEnumerable<string> Look()
	{
		foreach (GameObject g in EngineHost.Objects.ToList())
		{
			if (!g.activeInHierarchy) continue;
			List<string> shown = new List<string>();
			foreach (tk2dTextMesh t in g.GetComponents<tk2dTextMesh>()) if (!string.IsNullOrEmpty(t.text)) shown.Add("\"" + t.text.Replace("\n", "\\n") + "\"");
			foreach (UILabel t in g.GetComponents<UILabel>()) if (!string.IsNullOrEmpty(t.text)) shown.Add("\"" + t.text + "\"");
			foreach (tk2dBaseSprite s in g.GetComponents<tk2dBaseSprite>()) if (!string.IsNullOrEmpty(s.spriteName)) shown.Add("[" + s.spriteName + "]");
			// A 3D model (its art is not here): where it is in the world.
			foreach (Renderer r in g.GetComponents<Renderer>()) if (r.enabled) shown.Add("<model at " + g.transform.position + ">");
			if (shown.Count > 0) yield return PathOf(g) + ": " + string.Join(" ", shown);
		}
	}

	/// <summary>The active object at a path (as Look prints it), or with that name where it is unique.</summary>
	public static GameObject Find(string path)
	{
		List<GameObject> active = EngineHost.Objects.Where(g => g.activeInHierarchy).ToList();
		GameObject exact = active.FirstOrDefault(g => PathOf(g) == path);
		if (exact != null) return exact;
		List<GameObject> named = active.Where(g => g.name == path).ToList();
		return named.Count == 1 ? named[0] : null;
	}

	/// <summary>
	/// The active button of that name: a click receiver of that click type, or an object of that name
	/// that takes taps (a tk2d button, a card); one whose collider is off takes none.
	/// </summary>
	public static GameObject FindButton(string name)
	{
		foreach (GameObject g in EngineHost.Objects.Where(o => o.activeInHierarchy).ToList())
		{
			GUIClickEventReceiverMainMenu menu = g.GetComponent<GUIClickEventReceiverMainMenu>();
			GUIClickEventReceiverInGame game = g.GetComponent<GUIClickEventReceiverInGame>();
			if (menu != null && menu.clickType.ToString() == name || game != null && game.clickType.ToString() == name) return g;
		}
		GameObject found = Find(name);
		return found != null && found.GetComponent<Collider>()?.enabled != false && TryMessage(found, "OnClick", null, out object unused) ? found : null;
	}

	/// <summary>Whether a script of the object has the method, and the argument (the path of a collider's object) as its parameter.</summary>
	public static bool TryMessage(GameObject target, string method, string arg, out object value)
	{
		value = null;
		foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
		{
			for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
				if (m == null) continue;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) return true;
				if (arg == null) return false;
				value = Find(arg)?.GetComponent(ps[0].ParameterType);
				return value != null;
			}
		}
		return false;
	}
}

// Stand-in for the game engine (UnityEngine): the frame loop, lifecycle calls, messages, coroutines,
// Invoke, destroy, Instantiate and scene loading through a table that the host fills.
// Not the engine itself: no renderer and no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<(Object o, float at)> destroys = new List<(Object, float)>();
		static readonly List<Component> pending = new List<Component>();
		static readonly List<(string name, int index, bool additive, AsyncOperation op)> loads = new List<(string, int, bool, AsyncOperation)>();
		static readonly List<(int index, string name, Action build)> scenes = new List<(int, string, Action)>();
		static readonly Dictionary<string, Func<Object>> prefabs = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> loadedPrefabs = new Dictionary<string, Object>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		internal static bool makingAsset;
		internal static int version;	// moves on whenever objects or components come, go or change activity
		static int loading;
		static float fixedAcc;

		/// <summary>Builds scenes whose name the table lacks ("Section 3"); null when unknown.</summary>
		public static Func<string, Action> SceneResolver;
		/// <summary>Where Debug lines go.</summary>
		public static Action<string> LogHandler = Console.WriteLine;
		public static bool QuitRequested { get; internal set; }
		public static IReadOnlyList<string> LoadedScenes => loadedScenes;
		internal static readonly List<string> loadedScenes = new List<string>();

		internal class Invocation { public MonoBehaviour target; public string method; public float at, repeat; }

		public static void AddScene(int index, string name, Action build) => scenes.Add((index, name, build));
		public static void AddPrefab(string name, Func<Object> make) => prefabs[name] = make;
		public static IEnumerable<GameObject> AllObjects => objects.ToList();

		/// <summary>Makes prefab objects that are kept out of the scene until Instantiate clones them.</summary>
		public static T MakeAsset<T>(Func<T> make)
		{
			bool was = makingAsset;
			makingAsset = true;
			try { return make(); } finally { makingAsset = was; }
		}

		internal static Object LoadPrefab(string name)
		{
			if (loadedPrefabs.TryGetValue(name, out Object o)) return o;
			if (!prefabs.TryGetValue(name, out Func<Object> make)) return null;
			return loadedPrefabs[name] = MakeAsset(make);
		}

		/// <summary>Clears everything: objects, scenes, prefabs, time and input (for a fresh start in one process).</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
			pending.Clear(); loads.Clear(); scenes.Clear(); prefabs.Clear(); loadedPrefabs.Clear(); loadedScenes.Clear();
			loading = 0; fixedAcc = 0; QuitRequested = false; SceneResolver = null;
			Time.Reset(); Input.Reset(); Physics.Reset(); Application.loadedLevel = 0; Application.loadedLevelName = "";
		}

		// ---- lifecycle ----
		public static void BeginLoad() => loading++;
		public static void EndLoad()
		{
			if (--loading > 0) return;
			while (pending.Count > 0)
			{
				Component[] list = pending.ToArray();
				pending.Clear();
				foreach (Component c in list)
					if (!c.destroyed && c.gameObject.activeInHierarchy) Activate(c);
			}
		}

		internal static void Added(Component c)
		{
			version++;
			if (c.gameObject.isAsset) return;
			if (c is MonoBehaviour b) behaviours.Add(b);
			if (loading > 0) pending.Add(c);
			else if (c.gameObject.activeInHierarchy) Activate(c);
		}

		static void Activate(Component c)
		{
			if (c is MonoBehaviour b)
			{
				if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
				if (b.enabled && !b.enabledCalled && !b.destroyed && b.gameObject.activeInHierarchy) { b.enabledCalled = true; Call(b, "OnEnable"); }
			}
			else c.EngineActivate(true);
		}

		static void Deactivate(Component c)
		{
			if (c is MonoBehaviour b)
			{
				coroutines.RemoveAll(co => co.owner == b);
				if (b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable"); }
			}
			else c.EngineActivate(false);
		}

		internal static void EnabledChanged(Behaviour b, bool on)
		{
			if (b is MonoBehaviour mb)
			{
				if (on) { if (mb.awoken && loading == 0) Activate(mb); }
				else if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
			}
			else b.EngineActivate(on);
		}

		static IEnumerable<GameObject> Tree(GameObject g)
		{
			yield return g;
			foreach (Transform c in g.transform.children.ToArray())
				foreach (GameObject d in Tree(c.gameObject)) yield return d;
		}

		internal static void ChangeActive(GameObject g, Action change)
		{
			version++;
			List<GameObject> tree = Tree(g).ToList();
			bool[] before = tree.Select(x => x.activeInHierarchy).ToArray();
			change();
			if (g.isAsset) return;
			for (int i = 0; i < tree.Count; i++)
			{
				bool now = tree[i].activeInHierarchy;
				if (now == before[i]) continue;
				foreach (Component c in tree[i].components.ToArray())
				{
					if (c.destroyed) continue;
					if (now) { if (loading == 0) Activate(c); else if (!pending.Contains(c)) pending.Add(c); }
					else Deactivate(c);
				}
			}
		}

		// ---- messages ----
		static MethodInfo[] Methods(Type t, string m)
		{
			if (methodCache.TryGetValue((t, m), out MethodInfo[] r)) return r;
			List<MethodInfo> found = new List<MethodInfo>();
			for (Type x = t; x != null && x != typeof(MonoBehaviour); x = x.BaseType)
				found.AddRange(x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(mi => mi.Name == m && mi.GetParameters().Length <= 1 && !found.Any(f => f.GetBaseDefinition() == mi.GetBaseDefinition())));
			return methodCache[(t, m)] = found.ToArray();
		}

		internal static object Call(MonoBehaviour b, string m) => Call(b, m, null, out _);
		internal static object Call(MonoBehaviour b, string m, object arg, out bool found)
		{
			MethodInfo[] ms = Methods(b.GetType(), m);
			found = ms.Length > 0;
			if (!found) return null;
			MethodInfo mi = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && (arg == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
				?? ms.FirstOrDefault(x => x.GetParameters().Length == 0);
			if (mi == null || arg == null && mi.GetParameters().Length == 1 && ms.Any(x => x.GetParameters().Length == 0))
				mi = ms.FirstOrDefault(x => x.GetParameters().Length == 0) ?? mi;
			if (mi == null) { found = false; return null; }
			try
			{
				object[] args = mi.GetParameters().Length == 0 ? null : new[] { Convert(arg, mi.GetParameters()[0].ParameterType) };
				return mi.Invoke(b, args);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		static object Convert(object v, Type t)
		{
			if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t.IsInstanceOfType(v)) return v;
			try { return System.Convert.ChangeType(v, t); } catch { return t.IsValueType ? Activator.CreateInstance(t) : null; }
		}

		/// <summary>Calls method m on every MonoBehaviour of g (SendMessage); true when one has it.</summary>
		internal static bool Send(GameObject g, string m, object v)
		{
			if (g == null || !g.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in g.components.ToArray())
			{
				if (!(c is MonoBehaviour b) || b.destroyed) continue;
				object r = Call(b, m, v, out bool f);
				any |= f;
				if (r is IEnumerator e) StartCoroutine(b, e, m);
			}
			return any;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator e, string name)
		{
			if (e == null) return null;
			if (!b.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = b, methodName = name };
			co.stack.Push(e);
			Advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour b, string name) =>
			coroutines.RemoveAll(co => co.owner == b && (name == null || co.methodName == name));

		static void Advance(Coroutine co)
		{
			co.frame = Time.frameCount;
			co.waiting = null;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); co.done = true; return; }
				if (!moved) { co.stack.Pop(); continue; }
				object cur = top.Current;
				if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
				// Any other yielded value resumes the coroutine in the next frame's
				// TickCoroutines, after Update. This includes null, WaitForFixedUpdate and
				// WaitForEndOfFrame. Unity resumes WaitForFixedUpdate after FixedUpdate, and
				// WaitForEndOfFrame later in the same frame.
				if (cur is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
				else if (cur is Coroutine || cur is AsyncOperation) co.waiting = cur;
				return;
			}
			co.done = true;
		}

		static void TickCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
				if (co.frame == Time.frameCount || Time.time < co.waitUntil) continue;
				if (co.waiting is Coroutine c && !c.done && coroutines.Contains(c)) continue;
				if (co.waiting is AsyncOperation a && !a.isDone) continue;
				Advance(co);
				if (co.done) coroutines.Remove(co);
			}
		}

		// ---- destroy ----
		internal static void ScheduleDestroy(Object o, float t)
		{
			destroys.Add((o, Time.time + t));
			if (t <= 0) o.dying = true;
		}

		internal static void DestroyNow(Object o)
		{
			version++;
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				List<GameObject> tree = Tree(g).ToList();
				foreach (GameObject x in tree)
					foreach (Component c in x.components.ToArray()) DestroyComponent(c, x.activeInHierarchy);
				foreach (GameObject x in tree) { x.destroyed = true; objects.Remove(x); }
				g.transform.SetParentKeep(null);
			}
			else if (o is Component c) { DestroyComponent(c, c.gameObject.activeInHierarchy); c.gameObject.components.Remove(c); }
			else o.destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c.destroyed) return;
			if (active) Deactivate(c);
			if (c is MonoBehaviour b)
			{
				if (b.awoken) Call(b, "OnDestroy");
				behaviours.Remove(b);
				invokes.RemoveAll(i => i.target == b);
				coroutines.RemoveAll(co => co.owner == b);
			}
			c.destroyed = true;
		}

		// ---- Instantiate ----
		internal static Object Clone(Object o, Vector3? pos, Quaternion? rot)
		{
			if (o == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (o is Component comp)
			{
				GameObject g = (GameObject)Clone(comp.gameObject, pos, rot);
				return g.components[comp.gameObject.components.IndexOf(comp)];
			}
			// Other objects are copied field by field, with their references shared; Unity's
			// Instantiate gives them their own copies of serialized data.
			if (!(o is GameObject src)) { Object copy = o.ShallowCopy(); copy.name = o.name + "(Clone)"; return copy; }
			Dictionary<object, object> map = new Dictionary<object, object>();
			BeginLoad();
			try
			{
				GameObject root = CopyTree(src.transform, null, map);
				root.name = src.name + "(Clone)";
				root.transform.localPosition = pos ?? src.transform.position;
				root.transform.localRotation = rot ?? src.transform.rotation;
				foreach (KeyValuePair<object, object> kv in map.ToList())
					if (kv.Key is Component from && !(from is Transform)) ((Component)kv.Value).CopyFrom(from, v => Remap(v, map));
				return root;
			}
			finally { EndLoad(); }
		}

		static GameObject CopyTree(Transform t, Transform parent, Dictionary<object, object> map)
		{
			GameObject s = t.gameObject;
			GameObject g = new GameObject(s.name) { layer = s.layer, tag = s.tag, selfActive = s.selfActive, keep = false };
			map[s] = g; map[t] = g.transform;
			g.transform.SetParentKeep(parent);
			g.transform.localPosition = t.localPosition; g.transform.localRotation = t.localRotation; g.transform.localScale = t.localScale;
			foreach (Component c in s.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = g;
				if (c is Behaviour b) ((Behaviour)n).SetEnabledSilently(b.enabled);
				g.components.Add(n);
				map[c] = n;
				Added(n);
			}
			foreach (Transform ch in t.children) CopyTree(ch, g.transform, map);
			return g;
		}

		internal static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (map.TryGetValue(v, out object m)) return m;
			if (v is Array a && !(v is string))
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			return v;
		}

		internal static Type FindType(string name) =>
			AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return Type.EmptyTypes; } })
				.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));

		// ---- scenes ----
		internal static void RequestLoad(string name, int index, bool additive, AsyncOperation op) => loads.Add((name, index, additive, op));

		static void DoLoads()
		{
			while (loads.Count > 0)
			{
				var l = loads[0];
				loads.RemoveAt(0);
				var scene = l.name != null ? scenes.FirstOrDefault(s => s.name == l.name) : scenes.FirstOrDefault(s => s.index == l.index);
				Action build = scene.build ?? (l.name != null ? SceneResolver?.Invoke(l.name) : null);
				if (build == null) { Debug.LogError("Level '" + (l.name ?? l.index.ToString()) + "' couldn't be loaded because it is not in the host's scene table"); continue; }
				string sceneName = scene.build != null ? scene.name : l.name;
				if (!l.additive)
				{
					foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
					invokes.RemoveAll(i => i.target.destroyed);
					loadedScenes.Clear();
					Application.loadedLevel = scene.build != null ? scene.index : -1;
					Application.loadedLevelName = sceneName;
				}
				loadedScenes.Add(sceneName);
				BeginLoad();
				try { build(); } finally { EndLoad(); }
				// An async load is finished in full at the end of the frame that asked for it, so
				// isDone is true from the next frame on; Unity spreads such a load over several
				// frames.
				if (l.op != null) l.op.isDone = true;
				if (!l.additive) Time.timeSinceLevelLoadStart = Time.time;
			}
		}

		/// <summary>Loads a scene at once, as the device does at start.</summary>
		public static void LoadNow(int index) { RequestLoad(null, index, false, null); DoLoads(); }

		// ---- the frame ----
		public const float FixedStep = 0.02f;

		/// <summary>Runs one frame of dt real seconds.</summary>
		public static void Step(float dt)
		{
			Time.BeginFrame(dt);
			Input.BeginFrame();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (Runs(b) && !b.started) { b.started = true; Call(b, "Start", null, out _).Then(b); }
			if (Time.deltaTime > 0)
			{
				fixedAcc += Time.deltaTime;
				// At most 8 fixed steps run per frame, and any leftover above one step is then
				// dropped. For example, a 0.5 s frame gives 8 FixedUpdates (0.16 s) and resets the
				// remaining 0.34 s to 0. Unity limits catch-up through Time.maximumDeltaTime
				// instead.
				for (int n = 0; fixedAcc >= FixedStep && n < 8; n++)
				{
					fixedAcc -= FixedStep;
					Time.inFixed = true;
					ForAll("FixedUpdate");
					Physics.Step(FixedStep);
					Time.inFixed = false;
				}
				if (fixedAcc > FixedStep) fixedAcc = 0;
			}
			ForAll("Update");
			TickCoroutines();
			foreach (Invocation i in invokes.ToArray())
			{
				if (Time.time < i.at || !invokes.Contains(i)) continue;
				if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
				if (!i.target.destroyed && i.target.gameObject.activeInHierarchy) Call(i.target, i.method);
			}
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy) g.GetComponent<Animation>()?.Advance(Time.deltaTime);
			ForAll("LateUpdate");
			Camera.CheckVisibility();
			foreach (var d in destroys.ToArray())
				if (Time.time >= d.at) { destroys.Remove(d); DestroyNow(d.o); }
			DoLoads();
			Input.EndFrame();
		}

		static void Then(this object r, MonoBehaviour b) { if (r is IEnumerator e) StartCoroutine(b, e, "Start"); }

		// an object destroyed this frame gets no Start (its destroy comes at the frame's end)
		static bool Runs(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy && !(!b.started && (b.dying || b.gameObject.dying));

		static void ForAll(string m)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (Runs(b) && b.started && Methods(b.GetType(), m).Length > 0) Call(b, m);
		}

		public static void Quit() { QuitRequested = true; PlayerPrefs.Save(); }
	}
}

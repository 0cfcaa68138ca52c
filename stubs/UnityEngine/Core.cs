// Stand-in for the game engine (UnityEngine): object model, components, transforms, MonoBehaviour,
// coroutines and the lifecycle calls. Not the engine itself; only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;
		internal int id = nextId++;
		internal bool destroyed, dying;
		string objName = "";

		public virtual string name { get => objName; set => objName = value; }
		public int GetInstanceID() => id;
		internal Object ShallowCopy() { Object c = (Object)MemberwiseClone(); c.id = nextId++; return c; }
		public override string ToString() => name + " (" + GetType().Name + ")";

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
		public override int GetHashCode() => id;

		public static void Destroy(Object o) => Destroy(o, 0);
		public static void Destroy(Object o, float t)
		{
			if (IsNull(o)) return;
			Engine.ScheduleDestroy(o, t);
		}
		public static void DestroyImmediate(Object o) { if (!IsNull(o)) Engine.DestroyNow(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}
		public static Object Instantiate(Object o) => Engine.Clone(o, null, null);
		public static Object Instantiate(Object o, Vector3 pos, Quaternion rot) => Engine.Clone(o, pos, rot);
		public static T Instantiate<T>(T o) where T : Object => (T)Engine.Clone(o, null, null);
		public static Object FindObjectOfType(Type t) => FindObjectsOfType(t).FirstOrDefault();
		// an array of the asked type, as the engine's, so that callers may cast it
		public static Object[] FindObjectsOfType(Type t)
		{
			Object[] found = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => t.IsInstanceOfType(c) && !(c is Behaviour b && !b.enabled))
				.Cast<Object>().Concat(t == typeof(GameObject) ? Engine.objects.Where(g => g.activeInHierarchy) : Enumerable.Empty<Object>()).ToArray();
			Object[] typed = (Object[])Array.CreateInstance(t, found.Length);
			found.CopyTo(typed, 0);
			return typed;
		}
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true, keep, isAsset;
		public int layer;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			isAsset = Engine.makingAsset;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (!isAsset) Engine.objects.Add(this);
			foreach (Type t in types) AddComponent(t);
		}

		public bool activeSelf => selfActive;
		public bool activeInHierarchy => selfActive && !destroyed && !isAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public void SetActive(bool v) { if (selfActive != v) Engine.ChangeActive(this, () => selfActive = v); }
		public void SetActiveRecursively(bool v) => Engine.ChangeActive(this, () => SetAll(transform, v));
		static void SetAll(Transform t, bool v) { t.gameObject.selfActive = v; foreach (Transform c in t.children.ToArray()) SetAll(c, v); }

		public GameObject gameObject => this;
		/// <summary>
		/// An undefined tag just gives false here; Unity reports an error for a tag that is missing
		/// from its tag list.
		/// </summary>
		public bool CompareTag(string t) => tag == t;
		public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
		// by class name, base classes included ("Renderer" finds the MeshRenderer), as the engine does
		public Component GetComponent(string t) => components.FirstOrDefault(c => !c.destroyed && Named(c.GetType(), t));
		static bool Named(Type x, string t) { for (; x != null; x = x.BaseType) if (x.Name == t) return true; return false; }
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component[] GetComponents(Type t) => components.Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray();
		public T[] GetComponents<T>() where T : Component => GetComponents(typeof(T)).Cast<T>().ToArray();
		public Component GetComponentInChildren(Type t) => transform.GetComponentInChildren(t);
		public T GetComponentInChildren<T>() where T : Component => (T)GetComponentInChildren(typeof(T));
		public Component[] GetComponentsInChildren(Type t) => transform.GetComponentsInChildren(t, false);
		public Component[] GetComponentsInChildren(Type t, bool inactive) => transform.GetComponentsInChildren(t, inactive);
		public T[] GetComponentsInChildren<T>() where T : Component => GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();
		public T[] GetComponentsInChildren<T>(bool inactive) where T : Component => GetComponentsInChildren(typeof(T), inactive).Cast<T>().ToArray();
		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			Engine.Added(c);
			return c;
		}
		public Component AddComponent(string t) => AddComponent(Engine.FindType(t));
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public void SendMessage(string m) => SendMessage(m, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string m, object v) => SendMessage(m, v, SendMessageOptions.RequireReceiver);
		public void SendMessage(string m, SendMessageOptions o) => SendMessage(m, null, o);
		public void SendMessage(string m, object v, SendMessageOptions o)
		{
			if (!Engine.Send(this, m, v) && o == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + m + " has no receiver on " + name);
		}
		public void BroadcastMessage(string m) => BroadcastMessage(m, null);
		/// <summary>
		/// The options argument is ignored, and nothing is reported when no behaviour has the
		/// method, although Unity's BroadcastMessage defaults to RequireReceiver and then logs an
		/// error.
		/// </summary>
		public void BroadcastMessage(string m, object v, SendMessageOptions o = SendMessageOptions.DontRequireReceiver)
		{
			foreach (Transform t in transform.GetComponentsInChildren(typeof(Transform), false).Cast<Transform>()) Engine.Send(t.gameObject, m, v);
		}

		public static GameObject Find(string n)
		{
			if (n.Contains('/'))
			{
				string[] p = n.Trim('/').Split('/');
				foreach (GameObject r in Engine.objects.Where(g => g.transform.parent == null && g.name == p[0] && g.activeInHierarchy))
				{
					Transform t = r.transform.Find(string.Join("/", p.Skip(1)));
					if (p.Length == 1) return r;
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Engine.objects.FirstOrDefault(g => g.name == n && g.activeInHierarchy);
		}
		/// <summary>
		/// A tag that no object has, defined or not, gives null here; Unity throws for a tag that
		/// is not defined.
		/// </summary>
		public static GameObject FindWithTag(string t) => Engine.objects.FirstOrDefault(g => g.tag == t && g.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string t) => FindWithTag(t);
		public static GameObject[] FindGameObjectsWithTag(string t) => Engine.objects.Where(g => g.tag == t && g.activeInHierarchy).ToArray();

		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();
		public Camera camera => GetComponent<Camera>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Light light => GetComponent<Light>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get => go; internal set => go = value; }
		public Transform transform => go?.transform;
		public string tag { get => go.tag; set => go.tag = value; }
		public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
		public bool CompareTag(string t) => go.tag == t;
		public bool active { get => go.active; set => go.active = value; }
		internal virtual void EngineActivate(bool on) { }
		/// <summary>Instantiate's field copy: the game's public and [SerializeField] fields, the engine parts' own state.</summary>
		internal virtual void CopyFrom(Component src, Func<object, object> remap)
		{
			// A reference field gets the source's value unless that value is an object of the
			// cloned tree or an array, so a List or a plain serializable class is shared between
			// the original and the clone; Unity's Instantiate gives the clone its own copy of such
			// fields.
			for (Type t = GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Component).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (engine || f.IsPublic || f.IsDefined(typeof(SerializeField))))
						f.SetValue(this, remap(f.GetValue(src)));
			}
		}
		public Component GetComponent(Type t) => go.GetComponent(t);
		public Component GetComponent(string t) => go.GetComponent(t);
		public T GetComponent<T>() where T : Component => go.GetComponent<T>();
		public Component[] GetComponents(Type t) => go.GetComponents(t);
		public T[] GetComponents<T>() where T : Component => go.GetComponents<T>();
		public Component GetComponentInChildren(Type t) => go.GetComponentInChildren(t);
		public T GetComponentInChildren<T>() where T : Component => go.GetComponentInChildren<T>();
		public Component[] GetComponentsInChildren(Type t) => go.GetComponentsInChildren(t);
		public Component[] GetComponentsInChildren(Type t, bool inactive) => go.GetComponentsInChildren(t, inactive);
		public T[] GetComponentsInChildren<T>() where T : Component => go.GetComponentsInChildren<T>();
		public void SendMessage(string m) => go.SendMessage(m);
		public void SendMessage(string m, object v) => go.SendMessage(m, v);
		public void SendMessage(string m, object v, SendMessageOptions o) => go.SendMessage(m, v, o);
		public void SendMessage(string m, SendMessageOptions o) => go.SendMessage(m, o);
		public void BroadcastMessage(string m) => go.BroadcastMessage(m);
		public void BroadcastMessage(string m, object v) => go.BroadcastMessage(m, v);

		public Renderer renderer => go.renderer;
		public Animation animation => go.animation;
		public Camera camera => go.camera;
		public Collider collider => go.collider;
		public Rigidbody rigidbody => go.rigidbody;
		public AudioSource audio => go.audio;
		public Light light => go.light;
		public ParticleSystem particleSystem => go.particleSystem;
		public ParticleEmitter particleEmitter => go.particleEmitter;
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => parentT;
			set
			{
				// Only the world position and rotation are kept here. localScale is left as it
				// was, so lossyScale changes under a scaled parent, whereas Unity also adjusts
				// localScale to keep the world scale.
				Vector3 p = position; Quaternion r = rotation;
				SetParentKeep(value);
				position = p; rotation = r;
			}
		}
		public void SetParent(Transform p) => parent = p;
		internal void SetParentKeep(Transform p)
		{
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
		}
		public Transform root => parentT == null ? this : parentT.root;
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string n) => Find(n);
		public bool IsChildOf(Transform p) => this == p || (parentT != null && parentT.IsChildOf(p));
		public void DetachChildren() { foreach (Transform c in children.ToArray()) c.parent = null; }

		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
			set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 w = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentT == null ? w : parentT.TransformPoint(w);
		}
		public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentT != null) p = parentT.InverseTransformPoint(p);
			Vector3 l = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(l.x, localScale.x), Div(l.y, localScale.y), Div(l.z, localScale.z));
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
		public Matrix4x4 localToWorldMatrix => Matrix4x4.TRS(position, rotation, lossyScale);
		public Matrix4x4 worldToLocalMatrix
		{
			get { Quaternion q = Quaternion.Inverse(rotation); Vector3 s = lossyScale; return Matrix4x4.TRS(-(q * position), q, new Vector3(Div(1, s.x), Div(1, s.y), Div(1, s.z))); }
		}
		public Vector3 TransformDirection(float x, float y, float z) => TransformDirection(new Vector3(x, y, z));

		public void Translate(Vector3 v) => Translate(v, Space.Self);
		public void Translate(Vector3 v, Space s) => position += s == Space.Self ? rotation * v : v;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Translate(float x, float y, float z, Space s) => Translate(new Vector3(x, y, z), s);
		public void Translate(Vector3 v, Transform rel) => position += rel == null ? v : rel.rotation * v;
		public void Rotate(Vector3 e) => Rotate(e, Space.Self);
		public void Rotate(Vector3 e, Space s)
		{
			Quaternion q = Quaternion.Euler(e);
			if (s == Space.Self) localRotation = localRotation * q; else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void Rotate(float x, float y, float z, Space s) => Rotate(new Vector3(x, y, z), s);
		public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
		public void Rotate(Vector3 axis, float angle, Space s)
		{
			Quaternion q = Quaternion.AngleAxis(angle, s == Space.Self ? TransformDirection(axis) : axis);
			rotation = q * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Transform t) => LookAt(t.position, Vector3.up);
		public void LookAt(Transform t, Vector3 up) => LookAt(t.position, up);
		public void LookAt(Vector3 p) => LookAt(p, Vector3.up);
		public void LookAt(Vector3 p, Vector3 up) { if (p != position) rotation = Quaternion.LookRotation(p - position, up); }

		internal Component GetComponentInChildren(Type t)
		{
			if (!gameObject.activeInHierarchy) return null;
			Component c = gameObject.GetComponent(t);
			if (c != null) return c;
			foreach (Transform ch in children) { c = ch.GetComponentInChildren(t); if (c != null) return c; }
			return null;
		}
		internal Component[] GetComponentsInChildren(Type t, bool inactive)
		{
			List<Component> list = new List<Component>();
			Collect(this, t, inactive, list);
			return list.ToArray();
		}
		static void Collect(Transform tr, Type t, bool inactive, List<Component> list)
		{
			if (!inactive && !tr.gameObject.activeInHierarchy) return;
			list.AddRange(tr.gameObject.GetComponents(t));
			foreach (Transform ch in tr.children) Collect(ch, t, inactive, list);
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal void SetEnabledSilently(bool v) => on = v;
		public bool enabled
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				if (go != null && go.activeInHierarchy && !go.isAsset) Engine.EnabledChanged(this, value);
			}
		}
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float s) { seconds = s; }
	}
	public class WaitForFixedUpdate : YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal object waiting;
		internal float waitUntil;
		internal bool done;
		internal string methodName;
		internal int frame;
	}
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// progress is only ever 0 or 1 here, and DoLoads completes a load without looking at
		/// allowSceneActivation; Unity reports fractional progress and holds a load at 0.9 while
		/// allowSceneActivation is false.
		/// </summary>
		public float progress => isDone ? 1 : 0;
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledCalled;
		public bool useGUILayout = true;

		public Coroutine StartCoroutine(IEnumerator e) => Engine.StartCoroutine(this, e, null);
		public Coroutine StartCoroutine_Auto(IEnumerator e) => StartCoroutine(e);
		public Coroutine StartCoroutine(string m) => StartCoroutine(m, null);
		public Coroutine StartCoroutine(string m, object v)
		{
			object r = Engine.Call(this, m, v, out bool found);
			if (r is IEnumerator e) return Engine.StartCoroutine(this, e, m);
			if (!found) Debug.LogError("Coroutine '" + m + "' couldn't be started on " + name);
			return null;
		}
		public void StopCoroutine(string m) => Engine.StopCoroutines(this, m);
		public void StopAllCoroutines() => Engine.StopCoroutines(this, null);
		/// <summary>
		/// When the time comes, a method name the behaviour lacks is dropped without a message;
		/// Unity logs that the method couldn't be called.
		/// </summary>
		public void Invoke(string m, float t) => Engine.invokes.Add(new Engine.Invocation { target = this, method = m, at = Time.time + t });
		public void InvokeRepeating(string m, float t, float rate) => Engine.invokes.Add(new Engine.Invocation { target = this, method = m, at = Time.time + t, repeat = rate });
		public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.target == (object)this);
		public void CancelInvoke(string m) => Engine.invokes.RemoveAll(i => i.target == (object)this && i.method == m);
		public bool IsInvoking(string m) => Engine.invokes.Any(i => i.target == (object)this && i.method == m);
		public static void print(object o) => Debug.Log(o);
	}

	/// <summary>
	/// RequireComponent takes its type and does nothing with it, so AddComponent adds no required
	/// component; Unity adds the required component along with the one that asks for it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string s) { } }
}

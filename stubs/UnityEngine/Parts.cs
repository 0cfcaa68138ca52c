// Stand-in for the game engine (UnityEngine): cameras (projection maths, visibility messages), legacy
// animation with clip events, and plain data holders for renderers, materials, textures, meshes,
// text meshes, lights, particles and audio. Nothing is drawn or played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
		public int cullingMask = -1;
		public bool useOcclusionCulling = true;
		public Color backgroundColor;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float aspect => pixelWidth / pixelHeight;
		public float pixelWidth => Screen.width * rect.width;
		public float pixelHeight => Screen.height * rect.height;
		public Rect pixelRect => new Rect(Screen.width * rect.x, Screen.height * rect.y, pixelWidth, pixelHeight);

		public static Camera main => allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera");
		public static Camera[] allCameras =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled && !c.destroyed).ToArray();

		// viewport (0..1) and depth to world
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = orthographic ? orthographicSize : v.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float x = (v.x * 2 - 1) * h * aspect, y = (v.y * 2 - 1) * h;
			return transform.position + transform.rotation * new Vector3(x, y, v.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = orthographic ? orthographicSize : Math.Max(1e-5f, Math.Abs(l.z)) * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(l.x / (h * aspect) / 2 + 0.5f, l.y / h / 2 + 0.5f, l.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3((s.x - pixelRect.x) / pixelWidth, (s.y - pixelRect.y) / pixelHeight, s.z);
		public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(pixelRect.x + v.x * pixelWidth, pixelRect.y + v.y * pixelHeight, v.z);
		public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
		public Ray ViewportPointToRay(Vector3 v)
		{
			if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)), transform.forward);
			return new Ray(transform.position, ViewportToWorldPoint(new Vector3(v.x, v.y, 1)) - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));

		internal bool Sees(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return v.z >= nearClipPlane && v.z <= farClipPlane && v.x >= -0.05f && v.x <= 1.05f && v.y >= -0.05f && v.y <= 1.05f;
		}

		/// <summary>OnBecameVisible / OnBecameInvisible from the main camera's view, once a frame.</summary>
		internal static void CheckVisibility()
		{
			Camera cam = main;
			foreach (GameObject g in Engine.objects.ToArray())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Renderer r in g.components.OfType<Renderer>().ToArray())
				{
					bool v = cam != null && r.enabled && (cam.cullingMask & (1 << g.layer)) != 0 && cam.Sees(g.transform.position);
					if (v == r.visible) continue;
					r.visible = v;
					Engine.Send(g, v ? "OnBecameVisible" : "OnBecameInvisible", null);
				}
			}
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// This always returns a new shader with the given name, where Unity returns null for a
		/// shader it cannot find.
		/// </summary>
		public static Shader Find(string n) => new Shader { name = n };
	}

	public class Texture : Object
	{
		public int width, height;
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public class Texture2D : Texture
	{
		Color[] pixels = new Color[0];
		public Texture2D(int w, int h) { width = w; height = h; pixels = new Color[w * h]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		/// <summary>
		/// Out-of-range coordinates give a clear colour here, where Unity wraps or clamps them by
		/// wrapMode.
		/// </summary>
		public Color GetPixel(int x, int y) => x >= 0 && y >= 0 && x < width && y < height ? pixels[y * width + x] : Color.clear;
		public void Apply() { }
		/// <summary>
		/// This reports success for any non-empty data without decoding it or changing width,
		/// height or pixels, unlike Unity, which loads the image into the texture and resizes it.
		/// </summary>
		public bool LoadImage(byte[] data) => data != null && data.Length > 0;
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;
		public int renderQueue;
		public Material(Shader s) { shader = s; }
		public Material(Material m) { shader = m.shader; name = m.name; foreach (var kv in m.props) props[kv.Key] = kv.Value; }
		public Material(string s) { shader = new Shader { name = s }; }
		T Get<T>(string k, T d) => props.TryGetValue(k, out object v) ? (T)v : d;
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
		public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }
		public Color GetColor(string n) => Get(n, Color.white);
		public void SetColor(string n, Color c) => props[n] = c;
		public float GetFloat(string n) => Get(n, 0f);
		public void SetFloat(string n, float f) => props[n] = f;
		public Texture GetTexture(string n) => Get<Texture>(n, null);
		public void SetTexture(string n, Texture t) => props[n] = t;
		public Vector2 GetTextureOffset(string n) => Get(n + "_ST_offset", Vector2.zero);
		public void SetTextureOffset(string n, Vector2 v) => props[n + "_ST_offset"] = v;
		public Vector2 GetTextureScale(string n) => Get(n + "_ST_scale", Vector2.one);
		public void SetTextureScale(string n, Vector2 v) => props[n + "_ST_scale"] = v;
		/// <summary>
		/// This is true for every name, where Unity answers from the shader's own properties.
		/// </summary>
		public bool HasProperty(string n) => true;
	}

	public class Renderer : Component
	{
		public bool enabled = true, castShadows = true, receiveShadows = true;
		internal bool visible;
		Material[] shared = { new Material("Diffuse") };
		bool instanced;
		public bool isVisible => visible;
		public Material sharedMaterial { get => shared.Length > 0 ? shared[0] : null; set { shared = new[] { value }; instanced = false; } }
		public Material[] sharedMaterials { get => shared; set { shared = value; instanced = false; } }
		// per-renderer instances, made on first use as the engine does
		public Material material
		{
			get { Instance(); return shared.Length > 0 ? shared[0] : null; }
			set { shared = new[] { value }; instanced = true; }
		}
		public Material[] materials { get { Instance(); return shared; } set { shared = value; instanced = true; } }
		void Instance()
		{
			if (instanced) return;
			instanced = true;
			shared = shared.Select(m => m == null ? null : new Material(m)).ToArray();
		}
		/// <summary>
		/// The centre is the object's position and the size is its lossyScale, not the world-space
		/// box around the mesh that Unity gives.
		/// </summary>
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones;
		public bool updateWhenOffscreen;
	}
	public class TrailRenderer : Renderer { public float time, startWidth, endWidth; public bool autodestruct; }
	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		public Vector3[] positions = new Vector3[2];
		public void SetVertexCount(int n) => Array.Resize(ref positions, n);
		public void SetPosition(int i, Vector3 p) { if (i < positions.Length) positions[i] = p; }
		public void SetWidth(float a, float b) { }
		public void SetColors(Color a, Color b) { }
	}
	public class ParticleRenderer : Renderer { }

	public struct CombineInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0], uv2 = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public BoneWeight[] boneWeights = new BoneWeight[0];
		public Matrix4x4[] bindposes = new Matrix4x4[0];
		public Vector4[] tangents = new Vector4[0];
		public Bounds bounds;
		public int subMeshCount = 1;
		public int vertexCount => vertices.Length;
		/// <summary>
		/// This leaves colors, uv2, tangents and boneWeights as they were, where Unity's Clear
		/// empties all vertex data.
		/// </summary>
		public void Clear() { vertices = normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
		/// <summary>
		/// This fills the normals with zero vectors instead of computing them from the triangles as
		/// Unity does.
		/// </summary>
		public void RecalculateNormals() => normals = new Vector3[vertices.Length];
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 mn = vertices.Aggregate(Vector3.Min), mx = vertices.Aggregate(Vector3.Max);
			bounds = new Bounds((mn + mx) / 2, mx - mn);
		}
		public void Optimize() { }
		/// <summary>
		/// Both methods ignore the submesh index: every index reads and replaces the single
		/// triangle list, where Unity keeps one list per submesh.
		/// </summary>
		public int[] GetTriangles(int i) => triangles;
		public void SetTriangles(int[] t, int i) => triangles = t;
		public void CombineMeshes(CombineInstance[] parts) => CombineMeshes(parts, true);
		/// <summary>
		/// This copies only positions, uv and triangles, and ignores merge, subMeshIndex, and the
		/// normals, colors and other channels that Unity also combines.
		/// </summary>
		public void CombineMeshes(CombineInstance[] parts, bool merge)
		{
			List<Vector3> v = new List<Vector3>(); List<Vector2> u = new List<Vector2>(); List<int> t = new List<int>();
			foreach (CombineInstance c in parts)
			{
				if (c.mesh == null) continue;
				int b = v.Count;
				v.AddRange(c.mesh.vertices.Select(x => c.transform.MultiplyPoint(x)));
				u.AddRange(c.mesh.uv);
				t.AddRange(c.mesh.triangles.Select(i => i + b));
			}
			vertices = v.ToArray(); uv = u.ToArray(); triangles = t.ToArray();
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// This returns the shared mesh itself, creating an empty one if there is none, whereas
		/// Unity's mesh getter gives this filter its own copy on first use. Edits made through it
		/// here therefore also change every other user of the shared mesh.
		/// </summary>
		public Mesh mesh { get => sharedMesh ??= new Mesh(); set => sharedMesh = value; }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public class Font : Object { public Material material; }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public float characterSize = 1, lineSpacing = 1, offsetZ;
		public int fontSize;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Font font;
	}

	public enum LightType { Spot, Directional, Point }
	public class Light : Behaviour { public float intensity = 1, range = 10; public Color color = Color.white; public LightType type; }
	public class LensFlare : Behaviour { public float brightness = 1; public Color color = Color.white; }

	public class ParticleSystem : Component
	{
		public float playbackSpeed = 1, emissionRate = 10, startSpeed = 5, startSize = 1, startLifetime = 5, time;
		public Color startColor = Color.white;
		public bool loop = true, enableEmission = true, playOnAwake = true;
		internal bool playing;
		public bool isPlaying => playing;
		public int particleCount;
		public void Play() => playing = true;
		public void Play(bool children) => playing = true;
		public void Stop() => playing = false;
		public void Pause() => playing = false;
		public void Clear() => particleCount = 0;
		public void Emit(int n) => particleCount += n;
		public void Simulate(float t) => time += t;
		public void Simulate(float t, bool children) => time += t;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true, enabled = true, useWorldSpace = true;
		public float minSize, maxSize, minEnergy, maxEnergy, minEmission, maxEmission;
		public Vector3 worldVelocity, localVelocity, rndVelocity;
		public int particleCount;
		public void Emit() => particleCount++;
		public void Emit(int n) => particleCount += n;
		public void Simulate(float t) { }
		public void ClearParticles() => particleCount = 0;
	}
	public class ParticleAnimator : Component { public bool autodestruct; }

	public class AudioClip : Object { public float length; public bool isReadyToPlay => true; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, time, panLevel, minDistance = 1, maxDistance = 500;
		public bool mute, loop, playOnAwake = true, ignoreListenerVolume;
		public int priority = 128;
		internal bool playing;
		public bool isPlaying => playing;
		/// <summary>
		/// Nothing plays, so isPlaying stays true until Stop or Pause, where in Unity it turns
		/// false once a clip that does not loop ends.
		/// </summary>
		public void Play() => playing = clip != null;
		public void Play(ulong delay) => Play();
		public void Stop() => playing = false;
		public void Pause() => playing = false;
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float v) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 p) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1;
		public static bool pause { get; set; }
	}

	// ---- legacy animation ----
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend, Additive }
	public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers, BasedOnClipBounds, BasedOnUserBounds }

	public class AnimationEvent
	{
		public float time;
		public string functionName, stringParameter;
		public float floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
	}

	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public float length, frameRate = 30;
		public WrapMode wrapMode;
		public AnimationClip() { }
		/// <summary>A clip of length seconds (host scenes build their clips in code).</summary>
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
		public void AddEvent(AnimationEvent e) { events.Add(e); events.Sort((a, b) => a.time.CompareTo(b.time)); }
		public AnimationClip Event(float t, string method, string s = null) { AddEvent(new AnimationEvent { time = t, functionName = method, stringParameter = s }); return this; }
	}

	public class AnimationState
	{
		internal Animation owner;
		public AnimationClip clip;
		public string name;
		public float time, speed = 1, weight = 1;
		public bool enabled;
		internal bool started;
		public int layer;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		public float length => clip.length;
		public float normalizedTime { get => clip.length > 0 ? time / clip.length : 0; set => time = value * clip.length; }
		public float normalizedSpeed { get => clip.length > 0 ? speed / clip.length : 0; set => speed = value * clip.length; }
	}

	public class Animation : Behaviour, IEnumerable
	{
		internal List<AnimationState> states = new List<AnimationState>();
		readonly List<AnimationState> queue = new List<AnimationState>();
		AnimationClip defaultClip;
		public bool playAutomatically = true, animatePhysics;
		public WrapMode wrapMode;
		public AnimationCullingType cullingType;
		public AnimationClip clip { get => defaultClip; set { defaultClip = value; if (value != null && this[value.name] == null) AddClip(value, value.name); } }

		public AnimationState this[string n] => states.FirstOrDefault(s => s.name == n);
		public IEnumerator GetEnumerator() => states.ToList().GetEnumerator();
		public int GetClipCount() => states.Count;
		public void AddClip(AnimationClip c, string n)
		{
			states.RemoveAll(s => s.name == n);
			states.Add(new AnimationState { owner = this, clip = c, name = n, wrapMode = c.wrapMode });
		}
		public void RemoveClip(string n) => states.RemoveAll(s => s.name == n);
		public bool isPlaying => states.Any(s => s.enabled);
		public bool IsPlaying(string n) => this[n]?.enabled ?? false;
		public bool Play() => defaultClip != null && Play(defaultClip.name);
		public bool Play(PlayMode m) => Play();
		public bool Play(string n) => Play(n, PlayMode.StopSameLayer);
		public bool Play(string n, PlayMode m)
		{
			AnimationState s = this[n];
			if (s == null) { Debug.Log("The animation state " + n + " could not be played because it couldn't be found!"); return false; }
			if (!gameObject.activeInHierarchy) return false;
			foreach (AnimationState o in states) if (o != s && (m == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.time = 0; }
			if (!s.enabled) { s.time = 0; s.started = false; }
			s.enabled = true;
			return true;
		}
		/// <summary>
		/// CrossFade and Blend switch at once through Play and ignore the fade time and weight.
		/// Unity fades the weights over time, and its Blend leaves other clips playing.
		/// </summary>
		public void CrossFade(string n) => Play(n);
		public void CrossFade(string n, float t) => Play(n);
		public void CrossFade(string n, float t, PlayMode m) => Play(n, m);
		public void Blend(string n) => Play(n);
		public void Blend(string n, float w) => Play(n);
		public void Blend(string n, float w, float t) => Play(n);
		public AnimationState PlayQueued(string n) => PlayQueued(n, QueueMode.CompleteOthers);
		public AnimationState PlayQueued(string n, QueueMode q)
		{
			AnimationState s = this[n];
			if (s == null) return null;
			if (q == QueueMode.PlayNow || !isPlaying) Play(n); else queue.Add(s);
			return s;
		}
		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } queue.Clear(); }
		public void Stop(string n) { AnimationState s = this[n]; if (s != null) { s.enabled = false; s.time = 0; } }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0; }
		public void Rewind(string n) { AnimationState s = this[n]; if (s != null) s.time = 0; }
		public void Sample() { }

		// off: the clips stop; on again: the default clip plays from its start
		internal override void EngineActivate(bool on)
		{
			if (!on) Stop();
			if (on && enabled && playAutomatically && defaultClip != null) Play();
		}

		internal override void CopyFrom(Component src, Func<object, object> remap)
		{
			Animation a = (Animation)src;
			playAutomatically = a.playAutomatically; wrapMode = a.wrapMode; cullingType = a.cullingType;
			foreach (AnimationState s in a.states) AddClip(s.clip, s.name);
			defaultClip = a.defaultClip;
		}

		/// <summary>Moves the playing clips on by dt of scaled time and calls their events by method name.</summary>
		internal void Advance(float dt)
		{
			if (!enabled) return;
			foreach (AnimationState s in states.ToList())
			{
				if (!s.enabled) continue;
				float from = s.time, to = s.time + dt * s.speed;
				bool first = !s.started;
				s.started = true;
				s.time = to;
				WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				float len = s.clip.length;
				foreach (AnimationEvent e in s.clip.events.ToList())
					if ((e.time > from || first && e.time >= from) && e.time <= Math.Min(to, Math.Max(len, 0)) && s.enabled && gameObject.activeInHierarchy)
						Fire(e);
				if (to < len || !s.enabled) continue;
				// PingPong is not handled and ends like Once here, where Unity plays the clip back
				// and forth.
				if (w == WrapMode.Loop) { s.time = len > 0 ? to % len : 0; s.started = false; }
				else if (w == WrapMode.ClampForever) s.time = len;
				else
				{
					s.enabled = false; s.time = 0;
					if (queue.Count > 0) { AnimationState q = queue[0]; queue.RemoveAt(0); Play(q.name); }
				}
			}
		}

		void Fire(AnimationEvent e)
		{
			object arg = e.stringParameter != null ? e.stringParameter : e.objectReferenceParameter != null ? e.objectReferenceParameter : (object)e;
			foreach (Component c in gameObject.components.ToArray())
				if (c is MonoBehaviour b && !b.destroyed)
				{
					object r = Engine.Call(b, e.functionName, arg, out _);
					if (r is IEnumerator en) Engine.StartCoroutine(b, en, e.functionName);
				}
		}
	}
}

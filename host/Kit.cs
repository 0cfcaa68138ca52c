// Building blocks for the host's scenes: plain objects, cameras, texts, buttons and clips; art is blank.
using System;
using UnityEngine;

public static class Kit
{
	public const int GuiLayer = 28;

	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, int layer = 0)
	{
		GameObject g = new GameObject(name) { layer = layer };
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	public static T Add<T>(this GameObject g) where T : Component => g.AddComponent<T>();

	public static GameObject Off(this GameObject g) { g.SetActive(false); return g; }

	/// <summary>An orthographic camera at z = -10 looking at the plane z = 0; size is half the height seen.</summary>
	public static Camera Cam(string name, float size = 5, int mask = -1, string tag = "Untagged", float depth = 0)
	{
		GameObject g = Obj(name, null, 0, 0, -10);
		g.tag = tag;
		Camera c = g.Add<Camera>();
		c.orthographic = true; c.orthographicSize = size; c.cullingMask = mask; c.depth = depth;
		return c;
	}

	public static TextMesh Text(string name, Transform parent, string text = "", float x = 0, float y = 0)
	{
		GameObject g = Obj(name, parent, x, y, 0, parent != null ? parent.gameObject.layer : 0);
		g.Add<MeshRenderer>();
		TextMesh t = g.Add<TextMesh>();
		t.text = text;
		return t;
	}

	public static MeshRenderer Art(string name, Transform parent, float x = 0, float y = 0)
	{
		GameObject g = Obj(name, parent, x, y, 0, parent != null ? parent.gameObject.layer : 0);
		return g.Add<MeshRenderer>();
	}

	/// <summary>A button: a box collider on the GUI layer with an Animation (taps play it) and blank art.</summary>
	public static GameObject Button(string name, Transform parent, float x, float y, float w = 1, float h = 0.6f, int layer = GuiLayer)
	{
		GameObject g = Obj(name, parent, x, y, 0, layer);
		g.Add<BoxCollider>().size = new Vector3(w, h, 0.2f);
		g.Add<MeshRenderer>();
		Clips(g, new AnimationClip(name + "Press", 0.2f)).playAutomatically = false;
		return g;
	}

	/// <summary>An Animation holding the clips; the first is the default one.</summary>
	public static Animation Clips(GameObject g, params AnimationClip[] clips)
	{
		Animation a = g.GetComponent<Animation>() ?? g.Add<Animation>();
		foreach (AnimationClip c in clips) a.AddClip(c, c.name);
		if (a.clip == null && clips.Length > 0) a.clip = clips[0];
		return a;
	}

	public static AnimationClip Clip(string name, float length = 0.5f) => new AnimationClip(name, length);

	public static AudioClip Sound(string name) => new AudioClip { name = name, length = 1 };

	public static Material Mat(string name) => new Material("Diffuse") { name = name };

	public static AudioSource Audio(GameObject g) => g.Add<AudioSource>();
}

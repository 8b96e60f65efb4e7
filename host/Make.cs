// Small builders for the host's scenes and prefabs: what the Unity editor's inspector would hold.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Make
{
	/// <summary>
	/// Passing false to SetParent keeps the new object's local position, rotation and scale at
	/// their defaults, so it sits at its parent's origin instead of keeping its world placement;
	/// with no parent it stays at the scene root.
	/// </summary>
	public static GameObject Go(string name, Transform parent = null, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	public static GameObject Ui(string name, Transform parent, params Type[] components)
	{
		// RectTransform goes first in the list, so the object already has it when any UI component
		// listed after it is added.
		return Go(name, parent, components.Prepend(typeof(RectTransform)).ToArray());
	}

	public static T Add<T>(string name, Transform parent = null) where T : Component
	{
		return Go(name, parent).AddComponent<T>();
	}

	public static Text Label(string name, Transform parent, string text = "")
	{
		Text t = Ui(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>A button wired, as in the inspector, to a method of target with fixed arguments.</summary>
	public static Button Button(string name, Transform parent, UnityEngine.Object target = null, string method = null, params object[] args)
	{
		// The Image gives the button a graphic; a persistent listener is added only when a target
		// is given, so a button made without one has nothing stored on its onClick.
		Button b = Ui(name, parent, typeof(Image)).AddComponent<Button>();
		if (target != null) b.onClick.AddPersistentListener(target, method, args);
		return b;
	}

	public static GameObject Prefab(string name, Action<GameObject> build)
	{
		// The build callback runs inside the function handed to Runtime.BuildPrefab, on the object
		// just created under the given name, and that same object is what the function returns.
		return Runtime.BuildPrefab(() =>
		{
			GameObject go = new GameObject(name);
			build(go);
			return go;
		});
	}

	public static GameObject UiPrefab(string name, Action<GameObject> build)
	{
		return Runtime.BuildPrefab(() =>
		{
			GameObject go = new GameObject(name, typeof(RectTransform));
			build(go);
			return go;
		});
	}

	public static Material Material(string name, Color color)
	{
		Material m = new Material(Shader.Find("Standard")) { name = name };
		m.color = color;
		// The emission colour is set to the same colour through the Standard shader's
		// _EmissionColor property.
		m.SetColor("_EmissionColor", color);
		return m;
	}

	public static MeshRenderer Mesh(string name, Transform parent, Material material)
	{
		MeshRenderer r = Add<MeshRenderer>(name, parent);
		r.sharedMaterial = material;
		return r;
	}

	/// <summary>
	/// 44100 samples at 44100 Hz in one channel make one second of sound.
	/// </summary>
	public static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

	public static AudioClip[] Clips(string name) { return new[] { Clip(name) }; }

	public static Sprite Sprite() { return UnityEngine.Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.one * 0.5f); }

	public static Gradient Gradient(Color from, Color to)
	{
		Gradient g = new Gradient();
		// Both alpha keys are 1, so the gradient stays opaque from end to end and only the colour
		// changes.
		g.SetKeys(new[] { new GradientColorKey(from, 0), new GradientColorKey(to, 1) }, new[] { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) });
		return g;
	}

	public static ParticleSystem Particles(string name, Transform parent) { return Add<ParticleSystem>(name, parent); }
}

// Stand-in for the Unity player loop: keeps the scene's objects, calls the scripts' Awake, OnEnable,
// Start, Update, LateUpdate, OnDisable and OnDestroy, steps coroutines, sends 2D trigger messages,
// carries out Destroy at the end of the frame and loads the scenes that the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Runtime
	{
		public const float FrameTime = 1f / 60f;

		internal static bool buildingPrefab;
		static bool loading;
		internal static int suspend;
		static List<GameObject> objects = new List<GameObject>();
		static List<Object> pendingDestroy = new List<Object>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingScene;

		public static IEnumerable<GameObject> GameObjects { get { return objects.Where(o => !o.destroyed).ToArray(); } }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

		/// <summary>Builds a prefab: a GameObject that is never in a scene, so it gets no Awake, Start or Update.</summary>
		public static GameObject BuildPrefab(Func<GameObject> build)
		{
			bool was = buildingPrefab;
			buildingPrefab = true;
			try { return build(); }
			finally { buildingPrefab = was; }
		}

		/// <summary>Forgets every object, scene, resource and frame count, as a new start of the player.</summary>
		public static void Reset()
		{
			objects.Clear();
			pendingDestroy.Clear();
			coroutines.Clear();
			scenes.Clear();
			resources.Clear();
			Physics2D.touching.Clear();
			pendingScene = null;
			Resources.cache.Clear();
			Time.Reset();
			Input.Clear();
		}

		/// <summary>
		/// Calling this directly replaces the scene at once, whereas Unity's SceneManager.LoadScene
		/// finishes the load in the next frame; RequestScene defers the load to the end of Frame
		/// instead.
		/// </summary>
		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null && !go.dontDestroyOnLoad && !go.destroyed) pendingDestroy.Add(go);
			}
			ProcessDestroy();
			int first = objects.Count;
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (GameObject go in objects.Skip(first).ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray()) Wake(b);
			}
			ProcessDestroy();
		}

		internal static void RequestScene(string name) { pendingScene = name; }

		public static void Frame()
		{
			Time.Advance();
			foreach (Behaviour b in Live())
			{
				if (b.awoken && !b.started && b.isActiveAndEnabled && !b.destroyed)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (Behaviour b in Live())
			{
				if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "Update");
			}
			StepCoroutines();
			// Physics, and the trigger messages with it, steps once per frame here, after Update
			// and the coroutines; Unity runs physics on its fixed timestep, before Update.
			Physics2D.Step();
			foreach (Behaviour b in Live())
			{
				if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "LateUpdate");
			}
			Input.Clear();
			ProcessDestroy();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		public static void Run(float seconds)
		{
			// Unity's frames come at varying intervals, but here time moves only through Frame
			// calls, counted as seconds divided by a fixed sixtieth: Run(1f) makes 60 frames and
			// Run(0.005f) rounds down to none.
			int frames = Mathf.RoundToInt(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Frame();
		}

		static Behaviour[] Live()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (c is Behaviour b) list.Add(b);
				}
			}
			return list.ToArray();
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void ComponentAdded(Component c)
		{
			if (c is Behaviour b && !loading && suspend == 0 && !c.gameObject.isPrefab && c.gameObject.activeInHierarchy) Wake(b);
		}

		static void Wake(Behaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabledField && !b.onEnableCalled && !b.destroyed)
			{
				b.onEnableCalled = true;
				Call(b, "OnEnable");
			}
		}

		static void Sleep(Behaviour b)
		{
			if (!b.onEnableCalled) return;
			b.onEnableCalled = false;
			Call(b, "OnDisable");
		}

		internal static void WakeTree(GameObject root)
		{
			if (loading || root.isPrefab || !root.activeInHierarchy) return;
			foreach (Behaviour b in root.GetComponentsInChildren<Behaviour>()) Wake(b);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (loading || b.gameObject.isPrefab || !b.awoken || !b.gameObject.activeInHierarchy) return;
			if (b.enabledField) Wake(b);
			else Sleep(b);
		}

		internal static void ActivationChanged(GameObject go)
		{
			if (loading || suspend > 0 || go.isPrefab) return;
			bool active = go.activeInHierarchy;
			foreach (Behaviour b in go.GetComponentsInChildren<Behaviour>(true))
			{
				if (!b.gameObject.activeInHierarchy && active) continue;
				if (active) Wake(b);
				else Sleep(b);
			}
		}

		internal static void QueueDestroy(Object obj)
		{
			if (obj is GameObject go && go.isPrefab) return;
			if (obj is Component c && c.gameObject.isPrefab) return;
			if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
		}

		static void ProcessDestroy()
		{
			while (pendingDestroy.Count > 0)
			{
				Object obj = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				if (obj.destroyed) continue;
				if (obj is GameObject go)
				{
					Component[] all = go.GetComponentsInChildren<Component>(true);
					foreach (Behaviour b in all.OfType<Behaviour>()) Sleep(b);
					foreach (Behaviour b in all.OfType<Behaviour>())
					{
						if (b.awoken) Call(b, "OnDestroy");
					}
					foreach (Component c in all)
					{
						c.destroyed = true;
						c.gameObject.destroyed = true;
					}
					if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
					objects.RemoveAll(o => o.destroyed);
				}
				else if (obj is Component comp)
				{
					if (comp is Behaviour b)
					{
						Sleep(b);
						if (b.awoken) Call(b, "OnDestroy");
					}
					comp.destroyed = true;
					comp.gameObject.components.Remove(comp);
				}
				else
				{
					obj.destroyed = true;
				}
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "::" + name;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1)
					.OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			}
			methods[key] = found;
			return found;
		}

		static void Call(Behaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m != null && m.GetParameters().Length == 0) Invoke(b, m, null);
		}

		internal static void Invoke(Component target, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(target, args);
				if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, startFrame = Time.frameCount };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void StepCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.startFrame == Time.frameCount) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
				{
					co.done = true;
					continue;
				}
				object w = co.waiting;
				bool ready = w is WaitForSeconds ? Time.time >= co.resumeAt
					: w is WaitUntil wu ? wu.predicate()
					: w is Coroutine inner ? inner.done
					: true;
				if (ready) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void Step(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					co.done = true;
					return;
				}
				if (!moved)
				{
					co.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				co.waiting = y;
				if (y is WaitForSeconds ws) co.resumeAt = Time.time + ws.seconds;
				if (y is WaitUntil wu && wu.predicate()) continue;
				return;
			}
			co.done = true;
		}
	}
}

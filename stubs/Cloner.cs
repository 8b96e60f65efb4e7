// Stand-in for Unity's Instantiate: clones the whole hierarchy; each component is a new instance whose
// public and [SerializeField] fields are copied (all fields of the engine's own components), with
// references into the cloned hierarchy, also inside arrays and events, pointed at the clone's counterparts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Tuple<Vector3, Quaternion> placement)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return CloneAsset(original);
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<Component[]> pairs = new List<Component[]>();
			GameObject clone;
			Runtime.suspend++;
			try
			{
				clone = CloneTree(source, map, pairs);
				clone.name = source.name + "(Clone)";
				foreach (Component[] pair in pairs) CopyFields(pair[0], pair[1], map);
				if (placement != null)
				{
					if (parent != null) clone.transform.SetParent(parent, false);
					clone.transform.position = placement.Item1;
					clone.transform.rotation = placement.Item2;
				}
				else if (parent != null)
				{
					clone.transform.SetParent(parent, worldPositionStays);
				}
			}
			finally { Runtime.suspend--; }
			Runtime.WakeTree(clone);
			return original is GameObject ? clone : (Object)map[original];
		}

		static Object CloneAsset(Object original)
		{
			// MemberwiseClone makes a shallow copy, so arrays, lists and nested objects in the
			// asset stay shared with the original; Unity's Instantiate gives the copy its own
			// serialized data.
			Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<Component[]> pairs)
		{
			bool rect = source.transform is RectTransform;
			GameObject go = rect ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
			go.activeField = source.activeField;
			go.tag = source.tag;
			go.layer = source.layer;
			map[source] = go;
			map[source.transform] = go.transform;
			pairs.Add(new Component[] { source.transform, go.transform });
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.owner = go;
				go.components.Add(copy);
				map[c] = copy;
				pairs.Add(new Component[] { c, copy });
			}
			foreach (Transform child in source.transform)
			{
				Transform t = CloneTree(child.gameObject, map, pairs).transform;
				t.parentField = go.transform;
				go.transform.children.Add(t);
			}
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly && !engine) continue;
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					if (f.Name == "children" || f.Name == "parentField") continue;
					f.SetValue(to, Map(f.GetValue(from), map));
				}
			}
			if (from is Behaviour b) ((Behaviour)to).enabledField = b.enabledField;
		}

		static object Map(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
			if (value is UnityEventBase e) return e.CloneWith(x => Map(x, map) as Object);
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Map(item, map));
				return copy;
			}
			// Any other value, such as an instance of a serializable class, is shared by original
			// and clone here; Unity copies such fields by value, so the two would not share it.
			return value;
		}
	}
}

// Stand-in for UnityEngine's GameObject: components, activation, tags, layers, component lookup and
// SendMessage by method name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeField = true;
		internal bool isPrefab;
		Transform transformField;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			isPrefab = Runtime.buildingPrefab;
			bool rect = components.Contains(typeof(RectTransform));
			transformField = rect ? new RectTransform() : new Transform();
			transformField.owner = this;
			this.components.Add(transformField);
			if (!isPrefab) Runtime.Register(this);
			foreach (Type t in components)
			{
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
			}
		}

		public Transform transform { get { return transformField; } }
		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy
		{
			get { return activeField && (transformField.parent == null || transformField.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeField == value) return;
			bool was = activeInHierarchy;
			activeField = value;
			if (was != activeInHierarchy) Runtime.ActivationChanged(this);
		}

		/// <summary>
		/// Any string is simply compared here; Unity's CompareTag reports an error when the tag is
		/// not defined in the project.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			Runtime.ComponentAdded(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T t && !c.destroyed) return t;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>(GetComponents<T>());
			foreach (Transform child in transformField) Collect(child, found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(Transform t, List<T> found, bool includeInactive)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy && !t.gameObject.isPrefab) return;
			found.AddRange(t.gameObject.GetComponents<T>());
			foreach (Transform child in t) Collect(child, found, includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transformField; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			// Receivers are called whatever the object's active state; Unity sends no message to
			// an inactive GameObject.
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = Runtime.FindMethod(c.GetType(), methodName);
				if (m == null) continue;
				received = true;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0)
				{
					Runtime.Invoke(c, m, null);
				}
				else if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
				{
					Runtime.Invoke(c, m, new object[] { value });
				}
				else
				{
					Debug.LogError("Failed to call function " + methodName + " of class " + c.GetType().Name + ": the argument " + (value == null ? "null" : value.GetType().Name) + " does not fit " + ps[0].ParameterType.Name);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
	}
}

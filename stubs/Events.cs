// Stand-in for UnityEngine.Events: UnityEvent with runtime listeners and persistent calls (the inspector's
// wiring: a target object, a method name and its fixed arguments, called by name).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		class PersistentCall
		{
			public Object target;
			public string method;
			public object[] args;
		}

		List<PersistentCall> persistent = new List<PersistentCall>();

		/// <summary>Wires the event to a method of an object, as the inspector does.</summary>
		public void AddPersistentListener(Object target, string methodName, params object[] args)
		{
			persistent.Add(new PersistentCall { target = target, method = methodName, args = args });
		}

		internal UnityEventBase CloneWith(Func<object, Object> map)
		{
			UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
			copy.persistent = persistent.Select(p => new PersistentCall { target = map(p.target), method = p.method, args = p.args }).ToList();
			return copy;
		}

		protected void InvokePersistent(object[] dynamicArgs)
		{
			foreach (PersistentCall call in persistent.ToArray())
			{
				if (call.target == null) continue;
				object[] args = call.args.Length > 0 ? call.args : dynamicArgs;
				MethodInfo m = call.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
					.Where(x => x.Name == call.method).OrderBy(x => x.GetParameters().Length == args.Length ? 0 : 1).FirstOrDefault();
				if (m == null)
				{
					Debug.LogError("Missing method " + call.method + " on " + call.target.name);
					continue;
				}
				// An exception from a persistent call or a runtime listener is logged and the next
				// call still runs; in Unity it leaves Invoke and the calls after it are skipped.
				try { m.Invoke(call.target, m.GetParameters().Length == 0 ? null : args); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			}
		}
	}

	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveAllListeners() { calls.Clear(); }

		public void Invoke()
		{
			InvokePersistent(new object[0]);
			foreach (UnityAction call in calls.ToArray())
			{
				try { call(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveAllListeners() { calls.Clear(); }

		public void Invoke(T0 arg0)
		{
			InvokePersistent(new object[] { arg0 });
			foreach (UnityAction<T0> call in calls.ToArray())
			{
				try { call(arg0); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
}

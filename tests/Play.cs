using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as host/ does: a fresh start with its own PlayerPrefs file, the commands of
/// ENGINE.md, and the log that the run wrote.
/// </summary>
static class Play
{
	static StringWriter log;

	/// <summary>A new player on a new device: no saved prefs, no scores on the local platform.</summary>
	public static void Fresh()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
		Social.ResetLocalPlatform();
		UnityEngine.Purchasing.UnityPurchasing.ResetForTest();
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Restart();
	}

	/// <summary>The game started again, as a new process would: the scripts' static state is gone, the prefs stay.</summary>
	public static void Restart()
	{
		Runtime.Reset();
		foreach (Type t in typeof(Game).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters && !t.Name.Contains("<")))
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
			{
				f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}
			if (t.TypeInitializer != null) Initialize(t.TypeInitializer);
		}
		log = new StringWriter();
		Console.SetOut(log);
		Program.Start();
	}

	public static void Run(params string[] commands)
	{
		foreach (string c in commands) Program.Execute(c);
	}

	public static string Log { get { return log.ToString(); } }

	/// <summary>The run logged no error and no exception.</summary>
	public static void Clean()
	{
		Assert.DoesNotContain("ERROR", Log);
		Assert.DoesNotContain("EXCEPTION", Log);
	}

	public static T Find<T>()
	{
		return Runtime.GameObjects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	public static string Text(string name)
	{
		return Runtime.GameObjects.Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<UnityEngine.UI.Text>()).First(t => t != null).text;
	}

	/// <summary>Runs a type's static initializer again, as a new process would (reflection's Invoke only runs it once).</summary>
	static void Initialize(ConstructorInfo typeInitializer)
	{
		DynamicMethod run = new DynamicMethod("Initialize", null, Type.EmptyTypes, typeInitializer.DeclaringType, true);
		ILGenerator il = run.GetILGenerator();
		il.Emit(OpCodes.Call, typeInitializer);
		il.Emit(OpCodes.Ret);
		run.Invoke(null, null);
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
	static Dictionary<FieldInfo, object> declared;

	/// <summary>A new player on a new device: no saved prefs, no scores on the local platform.</summary>
	public static void Fresh()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
		Social.ResetLocalPlatform();
		UnityEngine.Purchasing.UnityPurchasing.ResetForTest();
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		UnityEngine.Random.InitState(1);
		Restart();
	}

	/// <summary>The game started again, as a new process would: the scripts' static state is gone, the prefs stay.</summary>
	public static void Restart()
	{
		Runtime.Reset();
		if (declared == null)
		{
			declared = typeof(Game).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters && !t.Name.Contains("<"))
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
		}
		foreach (var field in declared) field.Key.SetValue(null, field.Value);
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
}

// Stand-in for UnityEngine's Time, Input, Screen, Application, Debug, ScreenCapture and SceneManager:
// a frame is 1/60 s of simulated time, input is what the host feeds for one frame, the screen is a
// portrait phone, and the log is standard output.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// This grows by the simulated frame time, not by wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			unscaledDeltaTime = Runtime.FrameTime;
			deltaTime = Runtime.FrameTime * timeScale;
			time += deltaTime;
			unscaledTime += unscaledDeltaTime;
			realtimeSinceStartup += unscaledDeltaTime;
		}

		internal static void Reset()
		{
			timeScale = 1;
			deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = 0;
			frameCount = 0;
		}
	}

	public enum KeyCode { None, Space, Return, Escape, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		static HashSet<int> buttonsDown = new HashSet<int>();
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Always empty, so no touch input ever arrives, unlike Unity on a touch device.
		/// </summary>
		public static Touch[] touches { get { return new Touch[0]; } }

		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// An unknown key name gives false here, where Unity throws an ArgumentException.
		/// </summary>
		public static bool GetKeyDown(string name) { return Enum.TryParse(name, true, out KeyCode k) && keysDown.Contains(k); }

		/// <summary>The host's tap: the button is down for the next frame, at that screen point.</summary>
		public static void PressMouse(int button, Vector2 position)
		{
			buttonsDown.Add(button);
			mousePosition = position;
		}

		/// <summary>The host's key press: down for the next frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		internal static void Clear()
		{
			buttonsDown.Clear();
			keysDown.Clear();
		}
	}

	public static class Screen
	{
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
		public static float dpi { get { return 420; } }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		static Assembly Build { get { return Assembly.Load("Assembly-CSharp"); } }

		public static string version
		{
			get { return Build.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion.Split('+')[0]; }
		}

		public static string identifier
		{
			get
			{
				foreach (AssemblyMetadataAttribute a in Build.GetCustomAttributes<AssemblyMetadataAttribute>())
				{
					if (a.Key == "ApplicationIdentifier") return a.Value;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Only logs the URL, where Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
		public static void LogException(Exception e) { Console.WriteLine("EXCEPTION: " + e); }
	}

	public static class ScreenCapture
	{
		public static void CaptureScreenshot(string filename) { Debug.Log("ScreenCapture: no renderer here, " + filename + " was not written"); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Runtime.RequestScene(sceneName); }
	}
}

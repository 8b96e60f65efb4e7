// The start: does the Unity player's part. It registers the prefabs and scenes, loads "menu", then runs
// frames and feeds input from the commands read on standard input (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Start must run before the first command, since every command works on the loaded menu scene;
	/// the loop ends when standard input closes and ReadLine returns null.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) Execute(line);
	}

	public static void Start()
	{
		Scenes.Register();
		Runtime.LoadScene("menu");
	}

	public static void Execute(string line)
	{
		// Splitting into at most three parts keeps spaces in the last argument: "type emailInput a
		// b" gives the field "a b"; a blank line gives an empty first part, which the empty case
		// ignores.
		string[] parts = line.Trim().Split(' ', 3);
		switch (parts[0])
		{
			case "wait":
				Runtime.Run(Number(parts[1]));
				break;
			case "tap":
				// Without coordinates the tap lands at mid-width and a quarter of the screen
				// height: on a 1080 by 1920 screen that is (540, 480).
				Input.PressMouse(0, parts.Length == 3 ? new Vector2(Number(parts[1]), Number(parts[2])) : new Vector2(Screen.width / 2f, Screen.height / 4f));
				Runtime.Frame();
				break;
			case "click":
				// The first active, enabled and interactable match wins; its onClick is invoked
				// directly rather than through a pointer event, then one frame runs.
				Button button = Active<Button>(parts[1]).FirstOrDefault(b => b.enabled && b.interactable);
				if (button == null) Console.WriteLine("no clickable button " + parts[1]);
				else button.onClick.Invoke();
				Runtime.Frame();
				break;
			case "drag":
				Drag(Number(parts[1]));
				break;
			case "key":
				Input.PressKey(Enum.Parse<KeyCode>(parts[1], true));
				Runtime.Frame();
				break;
			case "type":
				InputField field = Active<InputField>(parts[1]).FirstOrDefault(f => f.interactable);
				if (field == null) Console.WriteLine("no input field " + parts[1]);
				else field.text = parts.Length == 3 ? parts[2] : string.Empty;
				Runtime.Frame();
				break;
			case "show":
				// A Text is listed only if its object is active, it is enabled and the nearest
				// Canvas on it or above it is not disabled; a Text with no Canvas at all passes,
				// since null != false.
				foreach (Text t in Runtime.GameObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Text>()).Where(t => t.enabled && t.GetComponentInParent<Canvas>()?.enabled != false))
				{
					Console.WriteLine(t.name + ": " + t.text.Replace("\n", " | "));
				}
				break;
			case "":
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same under every locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Matching is by exact name among active objects; names repeat, as scoreText does on the menu
	/// and on the game over canvas, so the result can hold several components and callers take the
	/// first.
	/// </summary>
	static T[] Active<T>(string name)
	{
		return Runtime.GameObjects.Where(g => g.name == name && g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
	}

	/// <summary>A horizontal drag in steps of at most 10 pixels a frame, through the drag handlers on the scroll rect's object.</summary>
	static void Drag(float dx)
	{
		// A drag of 25 pixels makes Ceil(2.5) = 3 steps of about 8.33; a drag of 0 still makes one
		// step of zero delta because of Max(1, ...). Each begin, step and end is followed by one
		// frame.
		ScrollRect scroll = Runtime.GameObjects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<ScrollRect>()).FirstOrDefault(s => s != null);
		if (scroll == null)
		{
			Console.WriteLine("nothing to drag");
			return;
		}
		PointerEventData data = new PointerEventData(EventSystem.current) { position = new Vector2(Screen.width / 2f, Screen.height / 2f) };
		foreach (IBeginDragHandler h in scroll.gameObject.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
		Runtime.Frame();
		int steps = Mathf.Max(1, Mathf.CeilToInt(Mathf.Abs(dx) / 10f));
		for (int i = 0; i < steps; i++)
		{
			data.delta = new Vector2(dx / steps, 0);
			data.position += data.delta;
			foreach (IDragHandler h in scroll.gameObject.GetComponents<IDragHandler>()) h.OnDrag(data);
			Runtime.Frame();
		}
		foreach (IEndDragHandler h in scroll.gameObject.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
		Runtime.Frame();
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton that collects log lines in memory; the text shows them only when UpdateUI is called.
/// </summary>
public class NativeLog : MonoBehaviour
{
	public static NativeLog instance;

	private string contents;
	private Text text;

	private void Awake()
	{
		// A duplicate destroys its own object and leaves the instance as it is.
		if (instance != null)
		{
			Debug.Log("we had two nativelogs somehow?");
			Destroy(gameObject);
			return;
		}
		instance = this;
		text = GetComponent<Text>();
	}

	/// <summary>
	/// Requires an existing instance.
	/// </summary>
	public static void Log(string input)
	{
		instance.LogIt(input);
	}
	public void UpdateUI()
	{
		text.text = contents;
	}
	public void LogIt(string input)
	{
		contents = contents + "\n" + input;
	}
}

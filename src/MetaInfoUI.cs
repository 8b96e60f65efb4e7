/*
 * Fills two text fields once at start. The first shows the app version and identifier and whether
 * the social wrapper reports game services as available and authenticated. The second shows the
 * raw saved "unlocks" preference string.
 */
using UnityEngine;
using UnityEngine.UI;

public class MetaInfoUI : MonoBehaviour {


	public Text mainText;
	public Text savedData;

	// Use this for initialization
	void Start () {
		string first = string.Empty;
		first += "App version: " + Application.version + "\n\n";
		first += "App identifier: " + Application.identifier + "\n\n\n";
		first += "GameServices\n";
		first += " Available: " + SocialWrapper.instance.IsAvailable() + "\n";
		first += " Connected: " + SocialWrapper.instance.IsAuthenticated() + "\n";
		mainText.text = first;

		first = string.Empty;
		first += "unlocks: " + PlayerPrefs.GetString("unlocks") + "\n\n";
		savedData.text = first;
	}

}

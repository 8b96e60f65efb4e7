/*
 * Opens the configured url through Application.OpenURL whenever the Button on the same GameObject
 * is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LinkOnClick : MonoBehaviour {
    public string url;

	void Start () {
	    Button btn = GetComponent<Button>();

	    btn.onClick.AddListener(Pressed);
	}

    void Pressed() {
        Application.OpenURL(url);
    }

	void Update () {
	}
}

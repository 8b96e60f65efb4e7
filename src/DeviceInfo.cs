/*
 * Writes the screen width, height and Screen.dpi into the attached Text once, in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeviceInfo : MonoBehaviour {

    Text info;

    void Start()
    {
        info = GetComponent<Text>();
        info.text = "You resolution is " + Screen.width + " x " + Screen.height + " @ " + Screen.dpi;
    }

    void Update()
    {

    }
}

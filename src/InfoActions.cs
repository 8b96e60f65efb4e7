/*
 * Switches between the info and meta panels, so exactly one is active after each call. The first
 * call shows meta.
 */
using UnityEngine;

public class InfoActions : MonoBehaviour {

    public GameObject infoPanel, metaPanel;

    bool showMeta;

    public void TogglePanel()
    {
        showMeta = !showMeta;
        infoPanel.SetActive(!showMeta);
        metaPanel.SetActive(showMeta);
    }

}

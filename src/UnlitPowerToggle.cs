/*
 * Fades a powerLevel between 0 and 1 at 1.5 per second and switches the _EMISSION keyword on each
 * renderer's material. Start copies the materials and sets the starting level, and Toggle sets the
 * direction. The light's on/off state is recomputed every frame, with random noise near the
 * midpoint.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnlitPowerToggle : MonoBehaviour {

    public MeshRenderer[] meshRenderers;
    List<Material> materials;

    public bool toggle;

    float powerLevel;



    void Start()
    {

        materials = new List<Material>();
        foreach (MeshRenderer m in meshRenderers)
        {
            // Renderer.material returns an instance owned by that renderer, so keyword changes do
            // not affect other objects that share the asset.
            materials.Add(m.material);
        }
        Toggle(toggle);
        // Starts at the end state so no fade plays on load.
        powerLevel = toggle ? 1 : 0;
    }

    public void Toggle(bool val)
    {
        toggle = val;
    }

    void Update()
    {
        if(toggle)
        {
            // At 1.5 per second a full swing from 0 to 1 takes about 0.67 s.
            powerLevel = Mathf.Min(powerLevel + (Time.deltaTime * 1.5f), 1);
        } else
        {
            powerLevel = Mathf.Max(powerLevel - (Time.deltaTime * 1.5f), 0);
        }

        bool light;
        // Random jitter of ±0.3 around 0.5 makes the light flicker while powerLevel is between
        // 0.2 and 0.8, and holds steady outside that band.
        if(powerLevel + Random.Range(-0.3f, 0.3f) > 0.5f)
        {
            light = true;
        } else
        {
            light = false;
        }

        foreach(Material m in materials)
        {
            if(light)
            {
                m.EnableKeyword("_EMISSION");
            } else
            {
                m.DisableKeyword("_EMISSION");
            }
        }

    }

}

/*
 * Instantiates a random background planet model as a child at this object's origin, scales it to
 * 0.3–0.7 of its size, colours it through PlanetSpawner, and moves every renderer's object onto
 * the "BG Planet" layer.
 */
using UnityEngine;

public class BackgroundPlanetSetup : MonoBehaviour {

    void Start() {
        GameObject g = Instantiate(PlanetSpawner.instance.RandomBackgroundPlanet());

        g.transform.SetParent(transform);
        g.transform.localScale = Vector3.one * Random.Range(0.3f, 0.7f);
        g.transform.localPosition = Vector3.zero;

        PlanetSpawner.instance.ColorPlanet(g);

        Renderer[] rend = g.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < rend.Length; i++) {
            rend[i].gameObject.layer = LayerMask.NameToLayer("BG Planet");
        }
    }
}

/*
 * Builds the column of landing planets and supplies models and colours for them. Awake stores the
 * shared instance and loads the planet models and container from Resources. SpawnNext adds one
 * container 3.5 units above the last planet in the list. It draws the model from a pool, without
 * repeats until the pool is refilled, and the colours from a material bag that works the same way.
 * Planet speed grows with Score.planets.
 */
using System.Collections.Generic;

using UnityEngine;

public class PlanetSpawner : MonoBehaviour {

    public static PlanetSpawner instance;

    public Transform planetParent;

    int planetCounter;

    private float nextPlanetRadius = 1;

    public Material[] colors;
    private float colorHue;

    private List<Material> bag;

    GameObject[] planetPrefabs;
    GameObject planetContainer;

    List<GameObject> planetPool;

    public GameObject[] backgroundPlanets;

    void Awake() {
        instance = this;

        planetPrefabs = Resources.LoadAll<GameObject>("Generic Planets");
        planetContainer = Resources.Load<GameObject>("Planet Container");

        planetPool = new List<GameObject>(planetPrefabs);
    }

    public void SpawnNext(List<GameObject> planets) {
        // Needs a non-empty list; the new planet is appended, so the last entry is always the
        // highest.
        GameObject last = planets[planets.Count - 1];

        Vector3 spawnPos = new Vector3(last.transform.position.x, last.transform.position.y + 3.5f, 0);
        nextPlanetRadius = Random.Range(0.7f, 1.5f);
        // The first seven planets get a fixed middle radius.
        if (planetCounter < 7) {
            nextPlanetRadius = 1.15f;
        }

        GameObject container = GameObject.Instantiate(planetContainer, spawnPos, Quaternion.identity);
        Planet planet = container.GetComponent<Planet>();
        planet.radius = nextPlanetRadius;
        container.transform.SetParent(planetParent);
        // Speed rises linearly from 1.5 at 0 planets to 2 at 40 and is capped at 2; e.g. 20
        // planets gives 1.75.
        planet.scrollingSpeed = Mathf.Min(scale(Score.planets, 0, 40, 1.5f, 2), 2);

        // The pool is refilled when one or none remain, so each round draws all but one model
        // before a reset.
        if (planetPool.Count <= 1) {
            planetPool = new List<GameObject>(planetPrefabs);
        }

        int index = UnityEngine.Random.Range(0, planetPool.Count);
        GameObject prefab = planetPool[index];
        planetPool.RemoveAt(index);

        container.name = prefab.name;
        GameObject innerPlanet = Instantiate(prefab, spawnPos, Quaternion.identity);
        innerPlanet.transform.SetParent(container.transform);

        planets.Add(container);

        ColorPlanet(innerPlanet);
        planetCounter++;
    }

    public GameObject RandomPlanet() {
        // Picks from the current pool without removing the model.
        int index = UnityEngine.Random.Range(0, planetPool.Count);
        return planetPool[index];
    }

    public GameObject RandomBackgroundPlanet() {
        int index = UnityEngine.Random.Range(0, backgroundPlanets.Length);
        return backgroundPlanets[index];
    }

    public void ColorPlanet(GameObject innerPlanet) {
        Renderer[] rend = innerPlanet.GetComponentsInChildren<Renderer>();

        Material mat1 = GetRandomMaterial();
        Material mat2 = GetRandomMaterial();

        for (int i = 0; i < rend.Length; i++) {
            // Renderers alternate between the two materials drawn from the bag.
            rend[i].material = i % 2 == 0 ? mat1 : mat2;
        }
    }

    float scale(float OldValue, float OldMin, float OldMax, float NewMin, float NewMax) {
        float OldRange = (OldMax - OldMin);
        float NewRange = (NewMax - NewMin);
        float NewValue = (((OldValue - OldMin) * NewRange) / OldRange) + NewMin;

        return NewValue;
    }

    private Material GetRandomMaterial() {
        // The bag holds the materials not yet used in this round, and it is refilled from colors
        // when it is empty or missing.
        if (bag == null || bag.Count < 1) {
            bag = new List<Material>(colors);
        }

        int r = UnityEngine.Random.Range(0, bag.Count);

        Material m = bag[r];

        // A pick equal to the previous material is drawn again, so consecutive draws, such as mat1
        // and mat2, differ.
        if (m == lastMaterial) {
            return GetRandomMaterial();
        }

        bag.RemoveAt(r);
        lastMaterial = m;
        return m;
    }

    private Material lastMaterial;
}

using UnityEngine;

public class RandomScale : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        // Scales relative to the existing scale, from 70% to 130%.
        transform.localScale = transform.localScale * UnityEngine.Random.Range(0.7f, 1.3f);
    }

    // Update is called once per frame
    void Update() {

    }
}

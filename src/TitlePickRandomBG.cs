/*
 * Shows one randomly chosen child's Image and hides the Image on every other child.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitlePickRandomBG : MonoBehaviour {

    void Start() {
        int random = UnityEngine.Random.Range(0, transform.childCount);

        for (int i = 0; i < transform.childCount; i++) {
            Transform t = transform.GetChild(i);
            if (i == random) {
                t.GetComponent<Image>().enabled = true;
            } else {
                t.GetComponent<Image>().enabled = false;
            }
        }
    }
}

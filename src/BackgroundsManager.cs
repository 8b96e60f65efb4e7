/*
 * Cycles background scenery after Activate. Whenever no current item exists it spawns the next
 * one, so only one item is alive at a time. Every few spawns it triggers the meteor shower
 * instead. The Space key forces a fresh item plus a floating planet. Items are sized against this
 * object's rect height and parented to it.
 */
using UnityEngine;

public class BackgroundsManager : MonoBehaviour {
    public GameObject[] items;
    public GameObject banana;
    public GameObject planetItem;
    GameObject currentGameObject;
    BackgroundElement currentElement;

    RectTransform rect;

    public MeteorShowerControl shower;

    private int itemIndex;
    private int nextShower;

    private int totalBackgrounds;
    private bool active;

    private void Start() {
        rect = GetComponent<RectTransform>();

        // Picks a random starting point in the item list; the modulo keeps it in range for any
        // list length.
        itemIndex = (UnityEngine.Random.Range(0, 10)) % items.Length;

        nextShower = UnityEngine.Random.Range(1, 3);
        totalBackgrounds = 0;
    }

    public void Activate() {
        active = true;
    }

    private void Update() {
        if (!active)
            return;

        if (Input.GetKeyDown(KeyCode.Space)) {

            if (currentGameObject != null) {
                Destroy(currentGameObject);
            }

            SpawnNext();
            SpawnFloatingPlanet();
        }

        if (currentGameObject == null) {
            SpawnNext();
        }
    }

    void SpawnNext() {
        totalBackgrounds++;

        // nextShower counts the ordinary spawns left. At zero, this call only starts the shower
        // and resets the count to 3 or 4, and Update spawns again next frame because
        // currentGameObject is still null.
        if (nextShower > 0) {
            nextShower--;

            // After five backgrounds there is a 20% chance of the banana, which still advances
            // itemIndex.
            if (totalBackgrounds > 5 && UnityEngine.Random.value > 0.8f) {
                currentGameObject = Instantiate(banana);
            }else {
                currentGameObject = Instantiate(items[itemIndex]);
            }

            currentElement = currentGameObject.GetComponent<BackgroundElement>();
            currentElement.Create(rect.rect.height, transform);

            itemIndex = (itemIndex + 1) % items.Length;
        } else {
            shower.Trigger();
            nextShower = UnityEngine.Random.Range(3, 5);
        }
    }

    public void SpawnFloatingPlanet() {
        GameObject g = Instantiate(planetItem);
        BackgroundElement e = g.GetComponent<BackgroundElement>();
        e.Create(rect.rect.height, transform);
    }

}

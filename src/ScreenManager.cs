/*
 * Makes its object sway gently toward around (0, 0, -5) while in the menu. StartGame then switches
 * to play by adding CameraMotion to the same object and sending Activate to the game object and
 * the game canvas.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
    public static ScreenManager instance;
    public GameObject characterSelectionPrefab;
    private GameObject characterSelectionInstance;
    public GameObject menuGameObject;
    public GameObject gameGameObject;
    public GameObject gameCanvasObject;
    public Vector3 cameraDistance;
    public ScreenData[] screens;


    public Transform soFastTransform, inARowTransform, skippedTransform;

    GameObject currentGameObject;
    GameObject previousGameObject;

    float cameraFlywheel;

    bool arrived;

    bool inGame;

    void Awake()
    {
        instance = this;
    }

    void Start () {
       
      }

    // Update is called once per frame
    float sineLookup;
    void Update()
    {
        if ( !inGame )
        {
            // sineLookup advances one unit per second. Adding sines of unrelated frequencies keeps
            // the sway from repeating quickly, and Lerp with deltaTime*5 eases the object toward
            // each new target.
            sineLookup += Time.deltaTime * 1;
            float x = Mathf.Sin(sineLookup) + Mathf.Sin(sineLookup * 1.5f)*0.5f;
            x *= 0.01f;
            float y = Mathf.Sin(sineLookup * 1.3f) + Mathf.Sin(sineLookup * 1.7f) * 0.3f;
            y *= 0.005f;
            transform.position = Vector3.Lerp(transform.position, new Vector3(x, 0f, -5), Time.deltaTime * 5);
        }
    }

    public void StartGame()
    {
        // Calls after the first do nothing, so CameraMotion is added only once.
        if (inGame)
            return;
        inGame = true;
        gameObject.AddComponent<CameraMotion>();
        gameGameObject.SendMessage("Activate");
        gameCanvasObject.SendMessage("Activate");
        inGame = true;
    }
}

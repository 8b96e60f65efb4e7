/*
 * Shows one character model under characterAnchor as a main-menu submenu. NewMainMenuController is
 * passed in through Initialize and is used in Start, so Initialize must run first. Flick cycles
 * through the three characters, respawns the model, saves the choice except for Prof and updates
 * the controller's mode title. UpdateScroll slides the current model with the drag.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectSubmenu : MonoBehaviour, ISubmenu
{

    public Transform characterAnchor;

    [Space]
    public GameObject viviPrefab;
    public GameObject flipPrefab;
    public GameObject profPrefab;

    NewMainMenuController controller;
    GameObject current;
    int internalIndex;

    public void Initialize(NewMainMenuController c)
    {
        controller = c;
    }

    void Start()
    {
        internalIndex = Character.Current();
        SpawnCharacter(Character.Current());
        controller.SetGameModeTitle(internalIndex);
    }

    void SpawnCharacter(int which)
    {
        if(current != null)
        {
            GameObject.Destroy(current);
        }

        // Vivi is the fallback, so any index other than Flip or Prof spawns the Vivi prefab.
        GameObject prefab = viviPrefab;
        switch (which)
        {
            case (int)Character.Type.Flip: prefab = flipPrefab; break;
            case (int)Character.Type.Prof: prefab = profPrefab; break;
        }

        current = GameObject.Instantiate(prefab, characterAnchor);
        current.transform.localRotation = Quaternion.identity;
        current.transform.localPosition = Vector3.zero;
    }

    public void UpdateScroll(Vector2 position, Vector2 normalizedPosition)
    {
        if (current != null)
        {
            // Offsets the model by 4.5 units per unit of normalized drag, so 0.5 moves it 2.25 to
            // the right.
            current.transform.localPosition = new Vector3(normalizedPosition.x * 4.5f, 0, 0);
        }
    }

    public void Flick(int direction)
    {
        // Adding 3 keeps the sum non-negative before the modulo, so from 0 with direction −1 the
        // result is (0−1+3)%3 = 2.
        internalIndex = (internalIndex + direction + 3) % 3;
        SpawnCharacter(internalIndex);
        // Selecting Prof shows it but leaves the stored character at its previous value.
        if (internalIndex != (int)Character.Type.Prof)
        {
            Character.Set(internalIndex);
        }
        controller.SetGameModeTitle(internalIndex);
    }

    public void OnNextPressed()
    {
        // Steps on one place and wraps from 2 to 0.
        Flick(1);
    }

    void Update()
    {

    }

    public void OnButtonPress()
    {

    }

    public void OnPress()
    {

    }

    public void OnRelease()
    {

    }
}

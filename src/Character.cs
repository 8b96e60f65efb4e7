/*
 * Keeps the chosen character as a static index that is read from PlayerPrefs the first time
 * Current is called. Set checks the value, saves it and announces each change through
 * OnCharacterChange.
 */
using UnityEngine;

public class Character
{
    public enum Type { Vivi, Flip, Prof };

    public delegate void FlatEvent();
    public static event FlatEvent OnCharacterChange;

    private static int current;
    private static bool loaded;

    public static int Current()
    {
        if (!loaded)
            Load();

        return current;
    }

    public static void Set(int choice)
    {
        // Only 0 to 2 are accepted, one for each of the three Type values; any other value is
        // ignored without notice.
        if (choice < 0 || choice > 2)
            return;

        if (choice != current)
        {
            PlayerPrefs.SetInt("character", choice);
            current = choice;
            if (OnCharacterChange != null)
                OnCharacterChange();
        }
    }


    static void Load()
    {
        loaded = true;

        if (PlayerPrefs.HasKey("character"))
            current = PlayerPrefs.GetInt("character");
        else
            Set((int)Type.Vivi);
    }
}

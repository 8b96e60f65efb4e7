/*
 * Holds a static artifact count that is loaded from PlayerPrefs under "artifacts" on first read.
 * ChangeArtifacts applies a signed delta, saves it, and raises OnArtifactsChange.
 */
using UnityEngine;

public class Artifacts
{
    public static int GetCurrent()
    {
        // Loads from PlayerPrefs only on the first call; later reads return the in-memory value.
        if (!Artifacts.hasLoaded)
        {
            Artifacts.hasLoaded = true;
            Artifacts.LoadArtifacts();
        }
        return Artifacts.localArtifacts;
    }

    public static event Artifacts.ArtifactsChanged OnArtifactsChange;

    public static void ChangeArtifacts(int delta)
    {
        // A negative result is only logged and the delta still applies; for example, 3 plus -5
        // stores -2.
        if (Artifacts.GetCurrent() + delta < 0)
        {
            Debug.Log("Change in artifacts went negative!");
        }
        Artifacts.localArtifacts += delta;
        Artifacts.SaveArtifacts();
        Artifacts.Call(Artifacts.OnArtifactsChange);
    }

    /// <summary>
    /// Unlike ChangeArtifacts, this raises no change event.
    /// </summary>
    public static void CheatReset()
    {
        Artifacts.localArtifacts = 0;
        Artifacts.SaveArtifacts();
    }

    private static void LoadArtifacts()
    {
        if (PlayerPrefs.HasKey("artifacts"))
        {
            Artifacts.localArtifacts = PlayerPrefs.GetInt("artifacts");
        }
        else
        {
            Artifacts.localArtifacts = 0;
        }
    }

    private static void SaveArtifacts()
    {
        PlayerPrefs.SetInt("artifacts", Artifacts.localArtifacts);
    }

    private static void Call(Artifacts.ArtifactsChanged e)
    {
        // The event field stays null until something subscribes, hence the check.
        if (e != null)
        {
            e();
        }
    }

    private static bool hasLoaded;

    private static int localArtifacts = 0;

    public delegate void ArtifactsChanged();
}

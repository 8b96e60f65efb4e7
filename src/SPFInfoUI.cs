/*
 * Picks one of three screens: finished when an account exists, create-account when the artifact
 * count is above 5000, and locked otherwise. ShowScreen hides all three and then shows the chosen
 * one.
 */
using UnityEngine;
using UnityEngine.UI;

public class SPFInfoUI : MonoBehaviour
{
    public Text artifactsCount;
    public GameObject lockedScreen;
    public GameObject createAccountScreen;
    public GameObject finishedScreen;
	
	void Start ()
    {
        artifactsCount.text = Artifacts.GetCurrent().ToString();
        if(SPF.HasAccount())
        {
            ShowScreen(2);
        }
        else
        {
            // The test is strictly greater, so exactly 5000 artifacts still gives the locked
            // screen.
            if(Artifacts.GetCurrent() > 5000)
            {
                ShowScreen(1);
            }
            else
            {
                ShowScreen(0);
            }
        }
	}
    
    /// <summary>
    /// Any value other than 0, 1 or 2 leaves all three screens hidden.
    /// </summary>
    public void ShowScreen(int which)
    {
        lockedScreen.SetActive(false);
        createAccountScreen.SetActive(false);
        finishedScreen.SetActive(false);
        
        if(which == 0)
        {
            lockedScreen.SetActive(true);
        }
        else if(which == 1)
        {
            createAccountScreen.SetActive(true);
        }
        else if(which == 2)
        {
            finishedScreen.SetActive(true);
        }
    }
    
    public void Cheat()
    {
        // 5001 is one more than the 5000 threshold tested in Start; the visible screen is not
        // refreshed here.
        Artifacts.ChangeArtifacts(5001);
    }
	
	void Update ()
    {
	
	}
    
    public void DebugResetSPFAccount()
    {
        PlayerPrefs.DeleteKey("spfAccount");
        Artifacts.CheatReset();
    }
}

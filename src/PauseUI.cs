/*
 * Drives the pause menu and the quit/restart confirmation dialog. Clock.OnPause shows or hides the
 * cover image and marks the menu to grow or shrink. Update scales the menu and the dialog toward
 * full size or zero and deactivates each once it has shrunk. It uses unscaled time, so the
 * animation runs whatever Time.timeScale is. The choice made in the dialog is passed to the main
 * menu through a static flag before the scene fades.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseUI : MonoBehaviour
{
    public GameObject menu;
    public GameObject optionsScreen;
    public GameObject confirmDialog;
    
    public Image coverImage;
    public GameObject[] orbitTextMeshes;
    public GameObject[] menuTextMeshes;
    
    private bool showConfirmation = false;
    private bool showPauseMenu = false;
    
    private bool wantQuickRestart = false;
    
    void Start()
    {
        Clock.OnPause += UpdateUI;
        menu.SetActive(false);
        coverImage.enabled = false;
    }
    
    void Update()
    {

        
        if(confirmDialog.activeInHierarchy)
        {
            // The lerp factor is 20 times the unscaled delta. While hiding, the dialog is turned
            // off once its scale magnitude drops below 0.1; full size has a magnitude of about
            // 1.73.
            Vector3 t = Vector3.Lerp(confirmDialog.transform.localScale, ((showConfirmation) ? Vector3.one : Vector3.zero), Time.unscaledDeltaTime * 20f);
            confirmDialog.transform.localScale = t;
            
            if(!showConfirmation)
            {
                if(confirmDialog.transform.localScale.magnitude < 0.1f)
                {
                    confirmDialog.SetActive(false);
                }
            }
        }
        
        if(menu.activeInHierarchy)
        {
            Vector3 t = Vector3.Lerp(menu.transform.localScale, ((showPauseMenu) ? Vector3.one : Vector3.zero), Time.unscaledDeltaTime * 20f);
            menu.transform.localScale = t;
            
            if(!showPauseMenu)
            {
                if(menu.transform.localScale.magnitude < 0.1f)
                {
                    menu.SetActive(false);
                }
            }
        }
    }
    
    void ToggleState(GameObject[] objs, bool state)
    {
        foreach(GameObject obj in objs)
        {
            obj.SetActive(state);
        }
    }
    
    public void OnConfirm()
    {
        // The static flag is set before the fade starts, so NewMainMenuController can read it
        // after the scene loads.
        NewMainMenuController.quickRestart = wantQuickRestart;
        Transition.instance.FadeToScene("menu");
    }
    
    void OnDisable()
    {
        Clock.OnPause -= UpdateUI;
    }
    
    void UpdateUI(bool state)
    {
        // On pause the menu is activated at zero scale so it grows in. On unpause only the flag is
        // cleared, and Update shrinks the menu and then deactivates it.
        coverImage.enabled = state;
        
        if(state)
        {
            menu.SetActive(true);
            menu.transform.localScale = Vector3.zero;
        }
        
        showPauseMenu = state;
    }
    
    /// <summary>
    /// AskToQuit and AskToQuickRestart differ only in the flag and in which text set is visible:
    /// the orbit texts for a restart, the menu texts for a quit. Both start the dialog at zero
    /// scale.
    /// </summary>
    public void AskToQuit()
    {
        wantQuickRestart = false;
        confirmDialog.SetActive(true);
        optionsScreen.SetActive(false);
        showConfirmation = true;
        confirmDialog.transform.localScale = Vector3.zero;
        
        ToggleState(orbitTextMeshes, false);
        ToggleState(menuTextMeshes, true);
    }
    
    public void AskToQuickRestart()
    {
        wantQuickRestart = true;
        confirmDialog.SetActive(true);
        optionsScreen.SetActive(false);
        showConfirmation = true;
        confirmDialog.transform.localScale = Vector3.zero;
        
        ToggleState(orbitTextMeshes, true);
        ToggleState(menuTextMeshes, false);
    }
    
    /// <summary>
    /// CancelQuit restores the options screen and lets Update shrink the dialog away.
    /// wantQuickRestart is left as it is until the next Ask call sets it.
    /// </summary>
    public void CancelQuit()
    {
        optionsScreen.SetActive(true);
        showConfirmation = false;
    }
}

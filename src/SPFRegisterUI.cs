/*
 * Email registration form. Validate turns on the submit button only when the text contains both
 * "@" and ".". Submit locks the form and starts a coroutine that waits, calls SPF.Register and
 * then tells the parent screen to show the finished view.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SPFRegisterUI : MonoBehaviour
{
	public InputField input;
    public Text hintText;
    public Button submitButton;
    public SPFInfoUI parentUI;
    
    private string hintMessage = "Please enter a valid email address";
	
	// Use this for initialization
	void Start ()
    {
        hintText.gameObject.SetActive(false);
        submitButton.interactable = false;
	}
    
    public void Validate()
    {
        string entered = input.text;
        // Only presence is checked, not position or order: "name@host" fails for lacking a dot,
        // while "a.b@" passes.
        if(entered.IndexOf("@") == -1 || entered.IndexOf(".") == -1)
        {
            hintText.gameObject.SetActive(true);
            hintText.text = hintMessage;
            submitButton.interactable = false;
        }
        else
        {
            hintText.gameObject.SetActive(false);
            submitButton.interactable = true;
        }
    }
    
    public void Submit()
    {
        hintText.text = "Registering...";
        hintText.gameObject.SetActive(true);
        
        submitButton.interactable = false;
        input.interactable = false;
        
        StartCoroutine(FakeAPI());
    }
    
    /// <summary>
    /// Timeline: 1.5 s after Submit it shows "Success!" and registers, then 0.6 s later it switches
    /// the parent to screen 2.
    /// </summary>
    IEnumerator FakeAPI()
    {
        yield return new WaitForSeconds(1.5f);
        hintText.text = "Success!";
        SPF.Register();
        yield return new WaitForSeconds(0.6f);
        parentUI.ShowScreen(2);
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}

/*
 * On-screen test harness for Purchaser. Awake records this object as the static instance, so the
 * static Log writes to the on-screen text. Start wires the buy button, finds the Purchaser on the
 * same object and runs a coroutine. The coroutine initializes purchasing, waits for it to finish
 * and then lists each product's id and whether it has a receipt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class PurchaserTest : MonoBehaviour {


    public Text myText, shipList;
    public Button buyButton;

    Purchaser purchaser;

    void Awake()
    {
        // Static Log only reaches the on-screen text once this has run. Before that, it falls back
        // to Debug.Log.
        instance = this;
    }

    void BuyIt()
    {
        purchaser.BuyProductID("a");
    }

	void Start () {
        myText.text = "---\n";

        buyButton.onClick.AddListener(BuyIt);

        Print("-- starting up...");

        purchaser = GetComponent<Purchaser>();

        StartCoroutine(Run());

    }

    IEnumerator Run() {
        
        yield return new WaitForSeconds(0.2f);
        Print("-- Calling purchaser.intitializePurchasing()");
        purchaser.InitializePurchasing();
        // IsInitialized is passed as a method group, so WaitUntil checks it once per frame until
        // it returns true.
        yield return new WaitUntil(purchaser.IsInitialized);
        Print("-- Purchaser Initialized");

        string ships = string.Empty;
        foreach(Product product in purchaser.Products())
        {
            ships = ships + product.definition.id + " - " + product.hasReceipt + "\n";
        }

        shipList.text = ships;

    }

    public static void Log(string s)
    {
        // Log is static so other code can call it without holding a reference to this object.
        if (instance != null) instance.Print(s);
        else Debug.Log(s);
    }

    static PurchaserTest instance;
    void Print(string s)
    {
        myText.text += s + "\n";
    }

	void Update () {
		
	}
}

/*
 * Keeps one persistent Bills object across scene loads. The first instance to wake registers
 * itself, starts Unlocks and requests billing products.
 */
using System;
using UnityEngine;

public class Bills : MonoBehaviour
{
    public static Bills instance;

    private void Awake()
    {
        if (Bills.instance != null)
        {
            // Destroy(this) removes only this duplicate component and leaves its GameObject in
            // place.
            UnityEngine.Object.Destroy(this);
        }
        else
        {
            Bills.instance = this;
            Unlocks.Start();
            UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
            this.RequestBillingProducts();
        }
    }

    private void RequestBillingProducts()
    {
    }

    public void RestorePurchases()
    {
        NativeLog.Log("Attempting restore purchases");
    }
}

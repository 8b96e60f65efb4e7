/*
 * UI button hooks that restore purchases through Bills.instance or wipe saved preferences.
 */
using UnityEngine;

public class BillingActions : MonoBehaviour {

    public void RestorePurchases()
    {
        Bills.instance.RestorePurchases();
    }

    public void ClearPrefs()
    {
        // Removes every PlayerPrefs key, not only billing data.
        PlayerPrefs.DeleteAll();
    }


}

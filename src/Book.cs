using OBTAVEL.IAP;
using UnityEngine;

/// <summary> The recipe book. Its purchase pages go once the ads have been bought off. </summary>
public class Book : MonoBehaviour
{
    public static Book Instance;

    public GameObject[] purchasePages;

    private void Awake()
    {
        Instance = this;
        UpdatePages();
    }

    public void UpdatePages()
    {
        bool bought = BillingManager.IsPurchased(Products.SKU_ADMOB);
        foreach (GameObject page in purchasePages)
            page.SetActive(!bought);
    }
}

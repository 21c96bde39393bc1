using System;
using Billing;
using UnityEngine;

/// <summary>
/// An item of the shop, known to the store by its product id.
/// </summary>
[Serializable]
public class ShopItem
{
    public string ProductId;
}

/// <summary>
/// Buys and restores shop items through the store's billing service and grants what was paid.
/// </summary>
public class Purchaser : IPurchase
{
    public static Purchaser Instance { get; } = new Purchaser();

    public void Buy(ShopItem shopItem)
    {
        if (BillingService.Purchase(shopItem.ProductId)) Grant(shopItem.ProductId);
    }

    public void RestorePurchases()
    {
        foreach (var productId in BillingService.RestorePurchases()) Grant(productId);
    }

    private static void Grant(string productId) => PlayerPrefs.SetInt(productId, 1);
}

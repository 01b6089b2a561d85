// Stand-in for Ultimate Mobile's billing (UM_InAppPurchaseManager and its results): a store that answers unpaid, synchronously.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UM_InAppPurchaseManager
{
    public static UM_InAppPurchaseManager Client { get; private set; }
    public static List<UM_InAppProduct> InAppProducts { get; private set; }

    public event Action<UM_BillingConnectionResult> OnServiceConnected = delegate { };
    public event Action<UM_PurchaseResult> OnPurchaseFinished = delegate { };
    public event Action<UM_BaseResult> OnRestoreFinished = delegate { };
    public bool IsConnected { get; private set; }

    static UM_InAppPurchaseManager() { HostReset(); }

    internal static void HostReset()
    {
        Client = new UM_InAppPurchaseManager();
        InAppProducts = new List<UM_InAppProduct>();
    }

    public void Connect()
    {
        IsConnected = true;
        OnServiceConnected(new UM_BillingConnectionResult { isSuccess = true, message = "stand-in store connected" });
    }

    public void Purchase(UM_InAppProduct product)
    {
        bool paid = IsConnected && IsProductPurchased(product);
        Debug.Log("Store: purchase of " + (product == null ? "null" : product.id) + (paid ? " paid" : " not paid"));
        OnPurchaseFinished(new UM_PurchaseResult { isSuccess = paid, product = product });
    }

    /// <summary>
    /// Always false here, unlike the real store, which reports the products the player owns; so
    /// Purchase above always ends with isSuccess false.
    /// </summary>
    public bool IsProductPurchased(UM_InAppProduct product) { return false; }
}

public class UM_InAppProduct
{
    public string id, LocalizedPrice;
}

public class UM_BaseResult
{
    public bool isSuccess;
}

public class UM_BillingConnectionResult : UM_BaseResult
{
    public string message;
}

public class UM_PurchaseResult : UM_BaseResult
{
    public UM_InAppProduct product;
}

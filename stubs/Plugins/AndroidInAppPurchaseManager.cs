// Stand-in for the native plugin's Google Play billing (AndroidInAppPurchaseManager, BillingResult, inventory, product and purchase): an in-memory store whose purchases go unpaid unless a test pays.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public class AndroidInAppPurchaseManager : Singleton<AndroidInAppPurchaseManager>
{
    // The store's catalogue: price and currency of each product it sells.
    private static readonly Dictionary<string, float> Catalogue = new Dictionary<string, float>
    {
        { "tier1_rt", 0.99f },
        { "tier2_rt", 2.99f },
    };
    private const string Currency = "USD";

    public static event Action<BillingResult> ActionProductPurchased;
    // Nothing here consumes a product, so this never fires.
    public static event Action<BillingResult> ActionProductConsumed { add { } remove { } }
    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionRetrieveProducsFinished;

    public readonly AndroidInventory Inventory = new AndroidInventory();
    public bool IsConnected { get; private set; }

    private readonly List<string> addedSkus = new List<string>();
    private bool payNext;

    public void AddProduct(string sku)
    {
        if (!addedSkus.Contains(sku)) addedSkus.Add(sku);
    }

    /// <summary>
    /// The key is ignored, and setup always reports OK half a second later. The real Google Play
    /// billing setup can fail, for instance when billing is unavailable on the device.
    /// </summary>
    public void LoadStore(string base64Key)
    {
        PluginsHost.Later(0.5f, () =>
        {
            IsConnected = true;
            Fire(ActionBillingSetupFinished, new BillingResult(BillingResult.OK, "Setup successful"));
        });
    }

    public void RetrieveProducDetails()
    {
        PluginsHost.Later(0.5f, () =>
        {
            Inventory.Products.Clear();
            foreach (string sku in addedSkus)
            {
                float price;
                if (Catalogue.TryGetValue(sku, out price))
                    Inventory.Products.Add(new GoogleProductTemplate { SKU = sku, Price = price, PriceCurrencyCode = Currency });
            }
            Fire(ActionRetrieveProducsFinished, new BillingResult(BillingResult.OK, "Products retrieved"));
        });
    }

    public void Purchase(string sku)
    {
        PluginsHost.Later(0.5f, () =>
        {
            GoogleProductTemplate product = Inventory.GetProductDetails(sku);
            BillingResult result;
            if (!IsConnected || product == null)
                result = new BillingResult(BillingResult.ITEM_UNAVAILABLE, "Item unavailable");
            else if (Inventory.IsProductPurchased(sku))
                result = new BillingResult(BillingResult.ITEM_ALREADY_OWNED, "Item already owned");
            else if (!payNext)
                result = new BillingResult(BillingResult.USER_CANCELED, "User canceled / payment not made");
            else
            {
                payNext = false;
                // The purchase carries only its SKU. A real Google Play purchase also carries an
                // order id, a purchase token and a signature.
                GooglePurchaseTemplate purchase = new GooglePurchaseTemplate { SKU = sku };
                Inventory.Purchases.Add(purchase);
                result = new BillingResult(BillingResult.OK, "Purchase successful", purchase);
            }
            HostLog.Write("[store] purchase " + sku + " (" + (product != null ? product.Price + " " + product.PriceCurrencyCode : "?") + "): "
                + (result.isSuccess ? "paid" : result.message));
            Fire(ActionProductPurchased, result);
        });
    }

    // Test hook: the next purchase is paid. Nothing else ever pays.
    public void MakeNextPurchasePay()
    {
        payNext = true;
    }

    private static void Fire(Action<BillingResult> action, BillingResult result)
    {
        if (action != null) action(result);
    }

    internal static void ResetState()
    {
        ActionProductPurchased = null;
        ActionBillingSetupFinished = null;
        ActionRetrieveProducsFinished = null;
    }
}

public class BillingResult
{
    public const int OK = 0;
    public const int USER_CANCELED = 1;
    public const int ITEM_UNAVAILABLE = 4;
    public const int ITEM_ALREADY_OWNED = 7;

    public readonly int response;
    public readonly string message;
    public readonly GooglePurchaseTemplate purchase;

    public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
    {
        this.response = response;
        this.message = message;
        this.purchase = purchase;
    }

    public bool isSuccess { get { return response == OK; } }
}

public class AndroidInventory
{
    public readonly List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
    public readonly List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();

    public bool IsProductPurchased(string sku)
    {
        return Purchases.Exists(p => p.SKU == sku);
    }

    public GoogleProductTemplate GetProductDetails(string sku)
    {
        return Products.Find(p => p.SKU == sku);
    }
}

public class GoogleProductTemplate
{
    public string SKU;
    public float Price;
    public string PriceCurrencyCode;
}

public class GooglePurchaseTemplate
{
    public string SKU;
}

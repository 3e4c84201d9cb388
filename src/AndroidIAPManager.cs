/*
 * Handles two Google Play in-app products. Start registers both ids, subscribes to billing events
 * and loads the store. When billing setup succeeds, a product-details fetch follows; when that
 * also succeeds, the connection is marked active, the shop canvas is initialized and already-owned
 * products are applied again. Buy_Pack starts one purchase at a time. Each successful or restored
 * purchase goes through UnlockProducts, which persists a flag and applies the pack's effects.
 */
using UnityEngine;

public class AndroidIAPManager : MonoBehaviour
{ 
    public const string BASE64APPLICENSEKEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY"; 

    public const string PRODUCT1_ID = "tier1_rt";
    public const string PRODUCT2_ID = "tier2_rt";

    public bool ConnectionActive;

    private bool waitingBuyResponse;

    void Start()
    {
		ConnectionActive = false;

		AndroidInAppPurchaseManager.Instance.AddProduct(PRODUCT1_ID);
		AndroidInAppPurchaseManager.Instance.AddProduct(PRODUCT2_ID);

		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

		AndroidInAppPurchaseManager.Instance.LoadStore(BASE64APPLICENSEKEY);
	}

	private void OnBillingConnected(BillingResult result)
	{
		// Each setup handler detaches itself, so it runs once per store load.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

		if (result.isSuccess)
		{
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsFinished;
			AndroidInAppPurchaseManager.Instance.RetrieveProducDetails();
		}
	}

	private void OnRetriveProductsFinished(BillingResult result)
	{
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinished;

		if (result.isSuccess)
		{
			ConnectionActive = true;
			GameManager.Current.canvasManager.ShopCanvas.Init(2, true);
			CheckForRestoredPurchases();
		}
	}

	private void OnProductConsumed(BillingResult result)
	{
	}

	private void OnProductPurchased(BillingResult result)
	{
		if (result.isSuccess)
		{
			UnlockProducts(result.purchase.SKU);
		}
		else
		{
			AndroidMessage.Create("Product Purchase Failed", result.response.ToString() + " " + result.message);
		}

		// Cleared on failure too, so Buy_Pack accepts the next attempt.
		waitingBuyResponse = false;
	}

	private void CheckForRestoredPurchases()
	{			
		if (AndroidInAppPurchaseManager.Instance.Inventory.Products != null)
		{
			foreach (var p in AndroidInAppPurchaseManager.Instance.Inventory.Products)
			{                       
				// Restored purchases go through the same UnlockProducts path as new ones.
				if (AndroidInAppPurchaseManager.Instance.Inventory.IsProductPurchased(p.SKU))
				{
					UnlockProducts(p.SKU);
				}
			}
		}
	}

    public void Buy_Pack(int packIndex)
    {
        // Ignored until product details have loaded and while a purchase awaits its result; packs
        // 1 and 2 map to PRODUCT1_ID and PRODUCT2_ID.
        if (ConnectionActive && !waitingBuyResponse)
        {
            waitingBuyResponse = true;

            switch (packIndex)
            {
                case 1:
					AndroidInAppPurchaseManager.Instance.Purchase(PRODUCT1_ID);
                    break;
                case 2:
					AndroidInAppPurchaseManager.Instance.Purchase(PRODUCT2_ID);
                    break;
            }
        }
    }
        
    private void UnlockProducts(string productIdentifier)
    {
		// Returns early when iapManager reports the pack already unlocked, which skips the
		// effects, the sound and the shop refresh.
		if (GameManager.Current.iapManager.IsPackAlreadyUnlockedInDevice(productIdentifier))
			return;
        
        // The flag key is the product id plus "Lock", e.g. "tier1_rtLock".
        GameManager.Current.dataManager.SetBool(productIdentifier + "Lock", true, true);
        switch (productIdentifier)
        {
			case PRODUCT1_ID:
				GameManager.Current.admobManager.adsDisabled = true;
                GameManager.Current.admobManager.DestroyBanner();
				break;
			case PRODUCT2_ID:
				GameManager.Current.admobManager.adsDisabled = true;
				GameManager.Current.admobManager.DestroyBanner();
                
                // The second pack also unlocks levels 1 through levelCount and buys costumes 1
                // through 50.
                for (int i=1; i<=GameManager.Current.levelManager.levelCount; i++)
                {
                    GameManager.Current.levelManager.UnlockLevel(i);
                }

                for (int i=1; i<=50; i++)
                {
                    GameManager.Current.costumeManager.BuyCostume(i);
                }
				break;
        }

        GameManager.Current.soundManager.Play_Sound("buy", 0.25f);
        GameManager.Current.canvasManager.ShopCanvas.Init(2,true);
    }
}

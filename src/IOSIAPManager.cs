/*
 * Drives iOS StoreKit purchases for two packs and applies what they unlock. ConnectionActive
 * starts false and is set only when the StoreKit init callback succeeds, which also refreshes the
 * shop canvas; until then Buy_Pack and RestorePurchases do nothing. waitingBuyResponse allows only
 * one buy or restore request at a time, and OnTransactionComplete clears it. Purchased and
 * restored transactions go through UnlockProducts.
 */
using UnityEngine;
using SA.IOSNative.StoreKit;

public class IOSIAPManager : MonoBehaviour {

    public bool ConnectionActive;
    private bool waitingBuyResponse = false;

    public const string PRODUCT1_ID = "NCTier1_RT";
    public const string PRODUCT2_ID = "NCTier2_RT";

    // Use this for initialization
    void Start () {
        ConnectionActive = false;
    }

    //1-tier1, 2-tier2
    public void Buy_Pack(int packIndex)
    {
        if (ConnectionActive && !waitingBuyResponse)
        {
            // Set before the request so that a second tap before the callback arrives is ignored.
            waitingBuyResponse = true;
            switch (packIndex)
            {
                case 1: PaymentManager.Instance.BuyProduct(PRODUCT1_ID); break;
                case 2: PaymentManager.Instance.BuyProduct(PRODUCT2_ID); break;
            }
        }
    }

    public void RestorePurchases()
    {
        if (ConnectionActive && !waitingBuyResponse)
        {
            waitingBuyResponse = true;
            PaymentManager.Instance.RestorePurchases();
        }
    }

    void OnStoreKitInitComplete(SA.Common.Models.Result result) {
        if (result.IsSucceeded)
        {
            ConnectionActive = true;
            GameManager.Current.canvasManager.ShopCanvas.Init(2, true);
            Debug.Log("Inited successfully, Available products count: " + PaymentManager.Instance.Products.Count);
        }
        else
        {
            Debug.Log("StoreKit Init Failed.  Error code: " + result.Error.Code + "\n" + "Error description:" + result.Error.Message);
        }
    }

    //---------------------------------------
    // Purchases events
    //--------------------------------------

    void OnTransactionComplete(PurchaseResult result)
    {
        Debug.Log("OnTransactionComplete: " + result.ProductIdentifier);
        Debug.Log("OnTransactionComplete: state: " + result.State);

        // Deferred changes nothing here; only Purchased and Restored unlock content.
        switch (result.State)
        {
            case PurchaseState.Purchased:
                UnlockProducts(result.ProductIdentifier);
                break;
            case PurchaseState.Deferred:
                break;
            case PurchaseState.Restored:
                UnlockProducts(result.ProductIdentifier);
                break;
            case PurchaseState.Failed:
                Debug.Log("Transaction failed with error, code: " + result.Error.Code);
                Debug.Log("Transaction failed with error, description: " + result.Error.Message);
                break;
        }

        if (result.IsFailed)
        {
            IOSNativePopUpManager.showMessage("Transaction Failed", "Error code: " + result.Error.Code + "\n" + "Error description:" + result.Error.Message);
        }

        // Cleared for every result, including Deferred and Failed, so new requests are accepted
        // again.
        waitingBuyResponse = false;
    }

    void OnRestoreComplete(RestoreResult res)
    {
    }

    private void UnlockProducts(string productIdentifier)
    {
        // Reads the same productIdentifier + "Lock" key that is written below, so a repeat restore
        // skips the grants, the sound and the shop refresh.
        if (GameManager.Current.iapManager.IsPackAlreadyUnlockedInDevice(productIdentifier))
            return;

        // The flag is written before granting, and both packs disable ads and destroy the banner.
        GameManager.Current.dataManager.SetBool(productIdentifier + "Lock", true, true);
        switch (productIdentifier)
        {
            case PRODUCT1_ID:
            {
                GameManager.Current.admobManager.adsDisabled = true;
                GameManager.Current.admobManager.DestroyBanner();
                break;
            }
            case PRODUCT2_ID:
            {
                GameManager.Current.admobManager.adsDisabled = true;
                GameManager.Current.admobManager.DestroyBanner();
                // Level indices run from 1 to levelCount inclusive.
                for (int levelIndex = 1; levelIndex <= GameManager.Current.levelManager.levelCount; levelIndex++)
                {
                    GameManager.Current.levelManager.UnlockLevel(levelIndex);
                }
                // The second pack grants costumes 1 to 50 through the same path as a normal
                // costume purchase.
                for (int costumeIndex = 1; costumeIndex <= 50; costumeIndex++)
                {
                    GameManager.Current.costumeManager.BuyCostume(costumeIndex);
                }
                break;
            }
        }

        GameManager.Current.soundManager.Play_Sound("buy", .25f);
        GameManager.Current.canvasManager.ShopCanvas.Init(2, true);
    }

}

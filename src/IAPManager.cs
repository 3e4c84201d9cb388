using UnityEngine;

public class IAPManager : MonoBehaviour {

    public IOSIAPManager iosIAPManager;
    public AndroidIAPManager androidIAPManager;

    public void Buy_Pack(int packIndex)
    {
        #if UNITY_ANDROID
        androidIAPManager.Buy_Pack(packIndex);
        #endif
    }

    public void RestorePurchases()
    {
        #if UNITY_IPHONE
        iosIAPManager.RestorePurchases();
        #endif
    }

    public bool IsPackAlreadyUnlockedInDevice(string productIdentifier)
    {
        return GameManager.Current.dataManager.GetBool(productIdentifier + "Lock", false);
    }

    //1-tier1, 2-tier2
    public bool IsPackAlreadyUnlockedInDevice(int productIndex)
    {
        switch (productIndex)
        {
            case 1: return GameManager.Current.dataManager.GetBool("tier1_rtLock", false);
            case 2: return GameManager.Current.dataManager.GetBool("tier2_rtLock", false);
            default: return GameManager.Current.dataManager.GetBool("tier2_rtLock", false);
        }
    }

    public string GetProductPriceText(int productIndex)
    {
        string price = "-";
        if (androidIAPManager.ConnectionActive)
        {
            switch (productIndex)
            {
                case 1: 
                    price = AndroidInAppPurchaseManager.Instance.Inventory.GetProductDetails("tier1_rt").Price.ToString();
                    price = price + " " + AndroidInAppPurchaseManager.Instance.Inventory.GetProductDetails("tier1_rt").PriceCurrencyCode;
                    break;
                case 2: 
                    price = AndroidInAppPurchaseManager.Instance.Inventory.GetProductDetails("tier2_rt").Price.ToString();
                    price = price + " " + AndroidInAppPurchaseManager.Instance.Inventory.GetProductDetails("tier2_rt").PriceCurrencyCode;
                    break;
            }
        }
        return price;
    }
}

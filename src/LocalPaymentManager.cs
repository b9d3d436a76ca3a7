/*
 * A second purchase path that polls JCBridge each frame instead of using events. LateUpdate turns
 * a pending inAppRequest into a client purchase and clears it, and it applies ad removal when
 * inAppResponse is 1. OnPurchaseFinished, subscribed in Awake, sets inAppResponse from the
 * client's result.
 */
using System;
using UnityEngine;

public class LocalPaymentManager: MonoBehaviour
{


    private UM_InAppClient inAppClient;
    static bool mobilePlatform;
  
    public void Awake()
    {
        mobilePlatform = true;
        {

            print("inAppClient = " + inAppClient);
            // Connects on every platform, unlike LocalBillingManager.
            inAppClient = UM_InAppPurchaseManager.Client;
            print("inAppClientCreated = " + inAppClient);
            inAppClient.OnPurchaseFinished += OnPurchaseFinished;
            UM_InAppPurchaseManager.Client.Connect();
        }
    }

   

    void Start()
    {
        UM_InAppPurchaseManager.Client.OnServiceConnected += Connected;
        
    }



    void LateUpdate()
    {

        // The request is cleared even when it is out of range, so each request is tried at most
        // once.
        if (JCBridge.inAppRequest > 0)
        {
            print("...........count = " + UltimateMobileSettings.Instance.InAppProducts.Count);
            if (JCBridge.inAppRequest - 1 < UltimateMobileSettings.Instance.InAppProducts.Count)
            {
                print("...........InAppProductsCount = " + UltimateMobileSettings.Instance.InAppProducts.Count);
                UM_InAppPurchaseManager.Client.Purchase(UltimateMobileSettings.Instance.InAppProducts[JCBridge.inAppRequest-1].id);
            }
            JCBridge.inAppRequest = 0;
        }

        // Product 1 removes ads. Read here because this object lives through every scene; bike
        // products are read by BikeSelection.
        if (JCBridge.inAppResponse == 1)
        {
            JCBridge.RemoveAds();
            JCBridge.inAppResponse = 0;
        }
    }

    private void Connected(UM_BillingConnectionResult br)
    {
        print("connected "+br.isSuccess);
    }

    


   

    void OnPurchaseFinished(UM_PurchaseResult e)
    {
        Debug.Log("...........OnPurchaseFinished " + e.isSuccess);
        var r = e;
        if (r.isSuccess)
        {
            // Stores the 1-based product position, which LateUpdate consumes for product 1;
            // failures store -1.
            JCBridge.inAppResponse = UltimateMobileSettings.Instance.InAppProducts.IndexOf(r.product) + 1;
            Debug.Log("(JCBridge.inAppRequest)" + (JCBridge.inAppRequest-1));
        }
        else
        {
            JCBridge.inAppResponse = -1;
        }
        return;
    }
    void OnDestroy()
    {
    
     }
}

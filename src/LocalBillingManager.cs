/*
 * Routes purchase requests raised through JCBridge.OnBuyInAppNumber to the UM_InAppPurchaseManager
 * client and reports the results back. Awake connects the client on mobile and records the first
 * instance; Start then subscribes to client and PaymentManager callbacks. OnPurchaseFinished turns
 * the bought product into a 1-based number or -1 and writes it to JCBridge.inAppResponse. It then
 * raises OnInAppPurchasedCompleted and clears JCBridge.inAppInProgress.
 */
using System;
using UnityEngine;
using SA.Common.Pattern;
using SA.IOSNative.StoreKit;

public class LocalBillingManager: MonoBehaviour
{
    /// <summary>
    /// Receives the success flag and the same response number stored in JCBridge.inAppResponse;
    /// starts with an empty delegate, so raising it needs no null check.
    /// </summary>
    public static Action<bool,int> OnInAppPurchasedCompleted = delegate(bool a, int b) {  };
    static LocalBillingManager instance;
    static int num = 0 ;
    static int Flag = 0;
    public void Awake()
    {
        print("Awake ..... "+UM_InAppPurchaseManager._Client);
        if (Application.isMobilePlatform && !UM_InAppPurchaseManager.Client.IsConnected) {
            UM_InAppPurchaseManager.Client.Connect();
        }

        // Only the first instance is recorded; OnDestroy unsubscribes only for that one.
        if (instance == null) {
            instance=this;
        }else{
            return;
        }
        print("......"+PaymentManager.Instance.IsStoreLoaded);
        
    }

   

    void Start()
    {
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFinished;
        UM_InAppPurchaseManager.Client.OnServiceConnected += OnConnectFinished;
        UM_InAppPurchaseManager.Client.OnRestoreFinished += OnRestoreFinishedd;
        PaymentManager.OnTransactionComplete += OnTransactionComplete;
        PaymentManager.OnTransactionStarted += OnTransactionStarted;
        JCBridge.OnBuyInAppNumber += BuyInAppNumber;
        
    }



    void LateUpdate()
    {




    }

    void OnTransactionStarted(string str)
    {
        Debug.Log("........OnTransactionStarted " + str);
    }

    void OnTransactionComplete(PurchaseResult result)
    {
        Debug.Log(".........result" + result);
        if(result.HasError)
        {
            Debug.Log("result "+result.IsSucceeded+" Message "+result.Error.Message);
            Debug.Log("TransactionIdentifier "+result.TransactionIdentifier);
            Debug.Log("TransactionErrorCode "+ result.TransactionErrorCode);
            Debug.Log("State "+result.State);
            Debug.Log("HasError "+ result.HasError);
            Debug.Log("Code "+result.Error.Code );
        }
        // Ends the in-progress state whether or not the transaction had an error.
        JCBridge.inAppInProgress = 0;

    }

    void BuyInAppNumber(int productNum)
    {
        // The client must already be connected; otherwise no purchase is made, and if the store is
        // loaded a message is left in JCBridge.inAppMessage.
        if (UM_InAppPurchaseManager.Client.IsConnected)
        {
            if (productNum-1 < UltimateMobileSettings.Instance.InAppProducts.Count)
            {
                // Maps the 1-based number onto the list: productNum 2 buys InAppProducts[1].
                UM_InAppPurchaseManager.instance.Purchase(UltimateMobileSettings.Instance.InAppProducts[productNum-1].id);
            }
        }
        else if (PaymentManager.Instance.IsStoreLoaded)
        { 
            JCBridge.inAppMessage  = " Cannot Connect To itune/n check your network connection";
            Debug.Log("Cannot Connect To itune/n check your network connection");
        }
    }



    void OnPurchaseFinished(UM_PurchaseResult result)
    {
        int response = 0;
        if (result.isSuccess)
        {
            // Example: buying the first configured product gives IndexOf 0, so response 1, which
            // LocalPaymentManager treats as ad removal; a failed purchase gives -1.
            response = UltimateMobileSettings.Instance.InAppProducts.IndexOf(result.product) + 1;
        }
        else
        {
            response = -1;
        }
        JCBridge.inAppResponse = response;
        Debug.Log("Response " + response);
        OnInAppPurchasedCompleted(result.isSuccess, response);
        JCBridge.inAppInProgress = 0;
        return;
    }



    

    void OnConnectFinished(UM_BillingConnectionResult e)
    {
    }


   

    void OnDestroy()
    {
        if (instance == this) {

            UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFinished;
            UM_InAppPurchaseManager.Client.OnServiceConnected -= OnConnectFinished;
            UM_InAppPurchaseManager.Client.OnRestoreFinished -= OnRestoreFinishedd;
            PaymentManager.OnTransactionComplete -= OnTransactionComplete;
            PaymentManager.OnTransactionStarted -= OnTransactionStarted;


        }
    }

    void OnRestoreFinishedd(UM_BaseResult r)
    {
        print("OnRestoreFinished");
        print("isAdsRemoved..."+PlayerPrefs.GetInt("isAdsRemoved"));
    }
}

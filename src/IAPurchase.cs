/*
 * Keeps one in-app purchase handler alive across scene loads, connects the billing client, and
 * turns purchase and restore results into calls that switch ads off. Awake keeps the first
 * instance and destroys later copies; StartManually subscribes the client callbacks and connects.
 * A successful connection sets isInitDone, rechecks owned products and raises OnInitCompleted.
 * BuyProduct starts a purchase whose result raises OnTransactionEnd. Returning from pause rechecks
 * owned products again.
 */
using UnityEngine;

public class IAPurchase : MonoBehaviourSingleton<IAPurchase>
{
    public bool IsClose = true;
    /// <summary>
    /// Both events start with an empty handler, so raising them works even with no subscribers.
    /// </summary>
    public event System.Action OnTransactionEnd = () => { };
    public event System.Action OnInitCompleted = () => { };
    public UIWidget widget;
    private bool move;
    private float toAlpha;
    private float timeCnt;
    private bool initCallBack;
    public bool isInitDone;
    private UICamera[] cameraTab;

    public float initDt = 0;
    void Awake()
    {
        // When the singleton lookup returns null this object is the first one, so it persists and
        // connects; otherwise it is a duplicate and is destroyed before it can subscribe anything.
        if (MonoBehaviourSingleton<IAPurchase>.GetInstance(false) == null)
        {
            DontDestroyOnLoad(gameObject);
            cameraTab = FindObjectsOfType<UICamera>();
            StartManually();
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    void prepareList()
    {

    }

    public void StartManually()
    {
        // An already connected client needs nothing more. initCallBack makes the subscriptions and
        // Connect happen only once per instance, even if this is called again before connecting
        // finishes.
        if (UM_InAppPurchaseManager.Client.IsConnected)
        {
            return;
        }

        if (initCallBack == false)
        {
            Debug.Log(" ###### INAPP ####### StartManually");
            initCallBack = true;

            UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
            UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
            UM_InAppPurchaseManager.Client.OnRestoreFinished += OnPurchasesRestoreFinishedAction;
            UM_InAppPurchaseManager.Client.Connect();

        }

        if (iOSBasicPlugin.IsInternet() == false)
        {
            return;
        }
    }

   

    private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
    {
        Debug.Log(" ###### INAPP ####### OnBillingConnectFinishedAction");
        // The connect handler removes itself, so it runs for one connection result only.
        UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;
        if (result.isSuccess == true)
        {
            isInitDone = true;
            Debug.LogError("U_IAP Connection success: " + result.message);
            // Checking owned products right after connecting re-applies an earlier purchase.
            RestorePurchasesAndroid();
            if (OnInitCompleted != null)
            {
                OnInitCompleted();
            }
        }
        else
        {
            Debug.LogError("U_IAP Failed to connect: " + result.message);
        }
    }
    //-------------------------------------
    // PRODUCTS
    //-------------------------------------

    private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
    {
        Debug.Log(" ###### INAPP #######  OnPurchaseFlowFinishedAction (UM_PurchaseResult result)");
        // A null or failed result still falls through to OnTransactionEnd and OpenClose(false)
        // below, so listeners hear about every finished purchase attempt.
        if (result != null && result.isSuccess)
        {
            if (result.product.id.Equals("com.renridex.diveforhonour.noads"))
            {
                
                AdsManager.Instance.SetNoAds(true);
            }
        }
        else
        {
            Debug.LogError("U_IAP OnPurchaseFlowFinishedAction");
        }

        if (OnTransactionEnd != null)
        {
            OnTransactionEnd();
        }

        OpenClose(false);
    }

    private void OnPurchasesRestoreFinishedAction(UM_BaseResult res)
    {
        Debug.Log(" ###### INAPP #######  OnPurchasesRestoreFinishedAction(UM_BaseResult res)");
        OpenClose(false);
    }

    void initProducts()
    {
        
    }

    UM_InAppProduct createProduct(string id, bool isConsumable)
    {
        return null;
    }

    public void BuyProduct(int id)
    {
        OpenClose(true);

        // id is a position in the client's product list, not a store identifier; GetProductPrice
        // uses the same indexing.
        Debug.Log("PRODUCT : " + UM_InAppPurchaseManager.InAppProducts[id].ToString());
        UM_InAppPurchaseManager.Client.Purchase(UM_InAppPurchaseManager.InAppProducts[id]);
    }

    


 

    public void RestorePurchases()
    {
        RestorePurchasesAndroid();
    }

    public string GetProductPrice(int id)
    {
        return UM_InAppPurchaseManager.InAppProducts[id].LocalizedPrice;
    }



    //----------------------
    // OTHERS
    //----------------------

    public void OpenClose(bool open)
    {
        Debug.Log("OpenClose " + open);
    }

    public void DoNothing()
    {

    }
    
    void turnTouches(bool on)
    {
        // on selects UI_3D event handling for every UICamera cached in Awake; off selects UI_2D.
        for (int a = 0; a < cameraTab.Length; a++)
        {
            cameraTab[a].eventType = on ? UICamera.EventType.UI_3D : UICamera.EventType.UI_2D;
        }
    }
    /// <summary>
    /// Walks every configured product and, when the client reports it owned and its id matches the
    /// ad-removal product, turns ads off; other owned products change nothing.
    /// </summary>
    public void RestorePurchasesAndroid()
    {
        for(int a = 0; a < UM_InAppPurchaseManager.InAppProducts.Count; a++)
        {
            bool purchased = UM_InAppPurchaseManager.Client.IsProductPurchased(UM_InAppPurchaseManager.InAppProducts[a]);
            if (purchased)
            {
                string name = UM_InAppPurchaseManager.InAppProducts[a].id;
                if (name.Equals("com.renridex.diveforhonour.noads"))
                {
                    Debug.Log("RESTORE NOADS");
                    AdsManager.Instance.SetNoAds(true);
                }
                
            }
        }
    }

    /// <summary>
    /// Resuming (pause false) rechecks owned products, so ads stay off after resume when that
    /// product is owned.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause == false)
        {
            RestorePurchases();
        }
    }
}

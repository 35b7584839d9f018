/*
 * Runs Unity IAP purchases for a fixed list of consumable Google Play products and keeps a local
 * backup of one receipt. Awake publishes the instance and registers every product id.
 * OnInitialized stores the controller and extension provider statically, and IsInitialized
 * requires both. BuyProductIDCall records a callback, the caller's item code and the isBuy flag,
 * then starts the purchase with a server payload; ProcessPurchase, OnPurchaseFailed or
 * OnInitializeFailed later report to that callback and clear isBuy. The receipt.sav methods let a
 * caller save a receipt, resend it to the server up to three times, and delete it.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.IO;
using System.Xml.Serialization;
using System;

public class InAppPurchaser : MonoBehaviour, IStoreListener
{
    public static InAppPurchaser instance = null;
    public UILabel label;

    public static InAppPurchaser Get()
    {
        return instance;
    }


    private void Awake()
    {
        instance = this;
        InitializePurchasing();
    }
    /// <summary>
    /// Counts resends of the saved receipt by RestorePurchaseSaveFile; MakeReceipt and
    /// RemoveReceipt reset it to zero.
    /// </summary>
    int reCheckSave = 0;

    /// <summary>
    /// Field names match the Store, TransactionID and Payload keys of a Unity IAP receipt; the iOS
    /// variant below adds vendorIdentifier.
    /// </summary>
    [Serializable]
    public class ReceiptData
    {
        public string Store = string.Empty;
        public string TransactionID = string.Empty;
        public string Payload = string.Empty;
    }

    [Serializable]
    public class ReceiptDataIos
    {
        public string Store = string.Empty;
        public string TransactionID = string.Empty;
        public string Payload = string.Empty;
        public string vendorIdentifier = string.Empty;
    }

    /// <summary>
    /// This is the record kept in receipt.sav: the item code, an id and the receipt text, which
    /// RestorePurchaseSaveFile sends back to the server in that order.
    /// </summary>
    [Serializable]
    public class ReceiptSave
    {
        public long code;
        public string id = string.Empty;
        public string Receipt = string.Empty;
    }



    /// <summary>
    /// These are static, so once the store is initialized it stays usable through any later
    /// instance, and InitializePurchasing then returns early.
    /// </summary>
    static IStoreController storeController;        //계산 컨트롤
    static IExtensionProvider extensionProvider;    //확장자

    public delegate void PurchaseCallBack(bool how, string receipt, string productId, long code);
    PurchaseCallBack callBackTemp = null;

    /// <summary>
    /// Holds the caller's item code for the purchase in progress; ProcessPurchase and
    /// OnPurchaseFailed pass it back to the callback.
    /// </summary>
    long TempBuyCode = -1;
    /// <summary>
    /// True from a started BuyProductIDCall until a store callback clears it; any BuyProductIDCall
    /// made in between is ignored.
    /// </summary>
    bool isBuy = false;

    /// <summary>
    /// When true, ProcessPurchase leaves purchases pending for ConfirmPendingPurchase, and every
    /// receipt-file method does nothing.
    /// </summary>
    private bool usePendingMode = false;        //대기 발생 모드
    private bool useBackUpReceipt = true;       //영수증 백업

    /// <summary>
    /// Parallel to productId_aos: both arrays hold 21 entries, and CheckPidAndCode pairs them by
    /// position.
    /// </summary>
    long[] InappCode = new long[] {
        610001,
        610002,
        610003,
        610004,
        610005,
        610006,
        640001,
        640002,
        640003,
        640004,
        640005,
        640006,
        640007,
        640008,
        640009,
        640010,
        640011,
        640012,
        640013,
        640014,
        640015,
    };


    /// <summary>
    /// InitializePurchasing registers each id under the same name for Google Play.
    /// </summary>
    public string[] productId_aos = new string[]
        {				//구글 스토어에 적어준 상품 원아이디
            "versus1000",
            "versus1001",
            "versus1002",
            "versus1003",
            "versus1004",
            "versus1005",
            "versus1006",
            "versus1007",
            "versus1008",
            "versus1009",

            "versus1010",
            "versus1011",
            "versus1012",
            "versus1013",
            "versus1014",
            "versus1015",
            "versus1016",
            "versus1017",
            "versus1018",
            "versus1019",

            "versus1020",

        };

    //초기화!!
    public bool IsInitialized()
    {
        return storeController != null && extensionProvider != null;
    }

    public void InitializePurchasing()
    {
        Debug.Log("[iap]InitializePurchasing");
        // A call made after a successful initialization does nothing; a call made before
        // OnInitialized arrives starts another initialization.
        if (IsInitialized()) return;

        var module = StandardPurchasingModule.Instance();       //결제모듈
        var builder = ConfigurationBuilder.Instance(module);     
        int i;
        for (i = 0; i < productId_aos.Length; i++)
        {
            // Every product is Consumable, so the store allows buying it again once its purchase
            // is completed.
            builder.AddProduct(productId_aos[i], ProductType.Consumable, new IDs()
        {
            { productId_aos[i], GooglePlay.Name}
        });
        }
        // Initialization is asynchronous: OnInitialized or OnInitializeFailed is called later, and
        // until then purchases only log "Not initialized".
        UnityPurchasing.Initialize(this, builder);
        Debug.Log("[iap]InitializePurchasing end");
    }

   
    public void BuyProductID(string productId)
    {
        try
        {
            if (IsInitialized())
            {
                // With the callback cleared, ProcessPurchase and OnPurchaseFailed report to no one
                // for this purchase, and isBuy is not set here.
                callBackTemp = null;
                Product product = storeController.products.WithID(productId);
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("[iap]Purchasing product asychronously: '{0}'", product.definition.id));

                    if (DataManager.Instance == null)
                    {
                        storeController.InitiatePurchase(product, "none");
                        Debug.Log("[iap] DataManager.Instance is null");
                    }
                    else
                    {
                        // The session id from the login data is sent as the store payload.
                        storeController.InitiatePurchase(product, DataManager.Instance.m_RecvLoginData.m_strSessionID);
                        Debug.Log("[iap] DataManager.Instance session payload set");
                    }
                }
                else
                {
                    Debug.Log("[iap]BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Debug.Log("[iap]BuyProductID FAIL. Not initialized.");

            }

        }
        catch (Exception e)
        {
            Debug.Log("[iap]BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }

    public void BuyProductIDCall(long code,string productId, PurchaseCallBack callBack)
    {
        // A call made while a purchase is in progress is dropped without invoking its callback.
        if (isBuy == true) return;

        callBackTemp = callBack;
        TempBuyCode = code;
        try
        {
            if (IsInitialized())
            {
                // isBuy is raised only once the store is ready, so a call that fails the
                // initialization check leaves later calls free to retry.
                isBuy = true;
                callBackTemp = callBack;
                TempBuyCode = code;
                Product product = storeController.products.WithID(productId);
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("[iap]Purchasing product asychronously: '{0}'", product.definition.id));

                    if (DataManager.Instance == null)
                    {
                        storeController.InitiatePurchase(product, "none");
                        Debug.Log("[iap] DataManager.Instance is null");
                    }
                    else
                    {
                        // Here the payload is m_ShopDP from the user data, unlike the session id
                        // that BuyProductID sends.
                        storeController.InitiatePurchase(product, DataManager.Instance.m_RecvUserData.m_ShopDP);
                        Debug.Log("[iap] DataManager.Instance.m_RecvUserData.m_ShopDP =" + DataManager.Instance.m_RecvUserData.m_ShopDP);
                    }
                }
                else
                {
                    Debug.Log("[iap]BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                Debug.Log("[iap]BuyProductID FAIL. Not initialized.");
                // Reported synchronously, with the caller's own product id and code.
                if (callBackTemp != null) callBackTemp(false, "BuyProductID FAIL. Not initialized", productId, code);
            }

        }
        catch (Exception e)
        {
            Debug.Log("[iap]BuyProductID: FAIL. Exception during purchase. " + e);
            if (callBackTemp != null) callBackTemp(false, "BuyProductID: FAIL. Exception during purchase.", productId, code);
        }
    }

    #region RESTORE

       
    public void RestorePurchase()
    {

        if (!IsInitialized())
        {
            Debug.Log("[iap]RestorePurchases FAIL. Not initialized.");
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("[iap]RestorePurchases started ...");

            var apple = extensionProvider.GetExtension<IAppleExtensions>();
            // Only the result flag of the restore is logged here.
            apple.RestoreTransactions((result) => {
                Debug.Log("[iap]RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("[iap]RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    #endregion

    #region callBack


    public void OnInitialized(IStoreController sc, IExtensionProvider ep)
    {
        Debug.Log("[iap]OnInitialized : PASS");
        // IsInitialized needs both references, so purchases become possible only after this runs.
        storeController = sc;
        extensionProvider = ep;
    }

    public void OnInitializeFailed(InitializationFailureReason reason)
    {

        Debug.Log("[iap]OnInitializeFailed InitializationFailureReason:" + reason);
        isBuy = false;
        // No product or code exists at this point, so "-1" and -1 are passed to whichever callback
        // was last stored, if any.
        if (callBackTemp != null) callBackTemp(false, "OnInitializeFailed InitializationFailureReason", "-1", -1);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        //callback

        Debug.Log(string.Format("[iap]ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        Debug.Log(string.Format("[iap]ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.receipt));
        if (label != null)
        {
            label.text = "[iap][" + args.purchasedProduct.definition.id + "]" + "\n\n" + args.purchasedProduct.receipt;
        }

        // The callback gets the raw receipt string and the code saved by BuyProductIDCall; after
        // BuyProductID the callback is null and nothing is reported.
        if (callBackTemp != null) callBackTemp(true, args.purchasedProduct.receipt, args.purchasedProduct.definition.id, TempBuyCode);
        // Returning Pending keeps the transaction open until ConfirmPendingPurchase is called, and
        // isBuy stays true meanwhile.
        if (usePendingMode == true)
        {
            //대기
            return PurchaseProcessingResult.Pending;
        }

        isBuy = false;
        // Returning Complete tells the store the consumable is finished, right after the callback
        // has run.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {

        // Reports the failed product's id together with the code saved for the current purchase.
        if (callBackTemp != null) callBackTemp(false, "OnPurchaseFailed", product.definition.id, TempBuyCode);
        Debug.Log(string.Format("[iap]OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
        isBuy = false;
    }


    #endregion

    #region 영수증 백업


    public bool CheckSaveReceipt()
    {
        // Only checks whether the file exists, not what it contains.
        if (useBackUpReceipt == false || usePendingMode == true) return false;
        ReceiptSave tempObj = new ReceiptSave();
        GwFileUtil tempFileUtil = new GwFileUtil();
        tempFileUtil.SetFilePath(Application.persistentDataPath, "receipt.sav");
        if (File.Exists(tempFileUtil.GetFilePath()) == true)
        {
            return true;
        }
        return false;
    }

    public void RestorePurchaseSaveFile()
    {
        if (useBackUpReceipt == false || usePendingMode == true) return;
        ReceiptSave tempObj = new ReceiptSave();
        GwFileUtil tempFileUtil = new GwFileUtil();
        tempFileUtil.SetFilePath(Application.persistentDataPath, "receipt.sav");
        // Once read, a non-empty receipt is resent while reCheckSave is 0, 1 or 2. The fourth
        // call, at 3, deletes the file and resets the counter instead, and so does an empty
        // receipt.
        if (tempFileUtil.ReadXml<ReceiptSave>(ref tempObj) == true)
        {

            //영수증 파일 발견
            if ((tempObj.Receipt.Length) > 0 && reCheckSave <3)
            {
                UI.OpenIndicator();
                WebPacketManager.Instance.Send_Packet_Shop_BuyInApp(
                    tempObj.code, tempObj.id, tempObj.Receipt);

                // The counter is an instance field and is not saved, so it starts at zero again
                // for each new instance.
                reCheckSave++;
            }
            else
            {
                reCheckSave = 0;
                tempFileUtil.DeleteFile();
            }
        }		
               
        

    }

    public void MakeReceipt(ReceiptSave tempReceipt)
    {
        if (useBackUpReceipt == false || usePendingMode == true) return;
        GwFileUtil tempFileUtil = new GwFileUtil();
        tempFileUtil.SetFilePath(Application.persistentDataPath, "receipt.sav");
        // A single record is kept at this path, and its resend count starts over.
        tempFileUtil.WriteXml<ReceiptSave>(tempReceipt);
        reCheckSave = 0;
    }

    public void RemoveReceipt()
    {
        if (useBackUpReceipt == false || usePendingMode == true) return;
        GwFileUtil tempFileUtil = new GwFileUtil();
        tempFileUtil.SetFilePath(Application.persistentDataPath, "receipt.sav");
        tempFileUtil.DeleteFile();
        // Resetting here gives the next saved receipt its full three resends.
        reCheckSave = 0;
    }



    #endregion

    /// <summary>
    /// 구매확정
    /// </summary>
    /// <param name="product"></param>
    /// <returns>true - 팬딩에서 처리 완료  false - 팬딩 처리 실패</returns>
    public bool ConfirmPendingPurchase(Product product)
    {
        if (IsInitialized() == false)
        {
            return false;
        }
        // Finishes a purchase that ProcessPurchase left Pending; before initialization it returns
        // false and does nothing.
        storeController.ConfirmPendingPurchase(product);
        return true;
    }


    //상품코드 비교
    public bool CheckPidAndCode(long code, string pid)
    {
        // Both indexes start at -1, and each loop stops at its first match.
        int index1 = -1;
        int index2 = -1;

        for (int i = 0; i < InappCode.Length; i++)
        {
            if (InappCode[i] == code)
            {
                index1 = i;
                break;
            }
        }

        for (int i = 0; i < productId_aos.Length; i++)
        {
            if (productId_aos[i].Equals(pid))
            {
                index2 = i;
                break;
            }
        }

        // For example, code 610002 sits at index 1 and versus1001 at index 1, so that pair returns
        // true; 610002 with versus1002 gives 1 and 2 and returns false.
        if (index1 == index2)
        {
            return true;
        }
        return false;
    }



    public string GetPrice(string pid)
    {
        string rString = "None";
        if (IsInitialized() == true)
        {
            // localizedPrice is the store's numeric price; "None" is returned before
            // initialization.
            rString = storeController.products.WithID(pid).metadata.localizedPrice.ToString();
        }
        return rString;
    }

    public string GetPriceString(string pid)
    {
        string rString = "None";
        if (IsInitialized() == true)
        {
            // localizedPriceString is the store's formatted price text, for example including a
            // currency symbol.
            rString = storeController.products.WithID(pid).metadata.localizedPriceString.ToString();
        }
        return rString;


    }
}

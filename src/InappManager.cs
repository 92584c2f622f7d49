/*
 * Runs the in-app shop panel and the Unity IAP purchase flow. Awake registers six Google Play
 * products. A purchase button calls PurchaseInapplItems, which shows the loading panel and starts
 * the store purchase; ProcessPurchase then hands the receipt to the sendPostReceipt coroutine,
 * which posts the purchase token for validation and calls GivePurchaseReward unless the server
 * answers "false". Each outcome the flow handles (store failure, unavailable product, timeout or
 * any server reply) ends in OnRealeasePurchase, which hides the loading panel. The component also
 * opens and closes the shop with DOTween animations, spends diamonds on gacha draws and packages,
 * and runs a 180-second countdown that keeps the ad button disabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Percent.Event;
using DG.Tweening;
using System;
using UnityEngine.Purchasing;
using EZ_Pooling;
using System.Collections.Generic;
using System.Text;
using Boomlagoon.JSON;
using Percent;

public class InappManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so the store handles set in OnInitialized outlive this instance; IsInitialized
    /// requires both to be non-null.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    public static InappManager Instance;

    #region Variables
    public UIPanels myPanel;
    public Image BackGroundImage;
    public RectTransform TheRope;
    public RectTransform TheRopeMonster;
    public RectTransform SpeachBubble;
    public RectTransform RestoreButton;
    public RectTransform InappFullBox;
    public Text SpeachText;
    public bool InappShopIsEnable;
    private PercentTracker tracker;
    [TextArea]
    public string[] RandomTexts;
    float FullBoxEnable = -239.0f;
    [Header("NoADS DoubleCoin")]
    public Graphic ButtonImage;
    public Button NoAdsDoubleCoinButton;
    public Color EnableColor;
    public Color DisableColor;
    public Graphic[] EnableGraphics;
    public Color PackagesEnableColor;
    public Color PackagesDisableColor;
    [Header("Package 2")]
    public Graphic Pack_2_ButtonImage;
    public Button Pack_2_Button;
    public Graphic[] Pack_2_EnableGraphics;
    [Header("Package 3")]
    public Graphic Pack_3_ButtonImage;
    public Button Pack_3_Button;
    public Graphic[] Pack_3_EnableGraphics;
    public InappRandomGachaManager RandomGachaManager;
    [Header("TIMER")]
    public Text TimerText;
    public Button ADSButton;
    public Graphic ADSButtonImage;
    public Graphic VideoImage;
    public Color ADSEnableColor;
    public Color ADSDisableColor;
    public Color VideoImageEnableColor;
    public Color VideoImageDisableColor;
    private float CurrentTime;
    private bool StartCount;
    public ADManager adManager;
    #endregion

    #region setting Variables
    Color BGEnableColor = new Color(0, 0, 0, 0.8f);
    float BGDuration = 0.5f;
    /// <summary>
    /// Each Disable/Enable pair is an anchored Y. SetEnable snaps a piece to its Disable value and
    /// then tweens it to its Enable value; SetDisable tweens the restore button and rope back to
    /// their Disable values.
    /// </summary>
    float RestoreButtonDisableY = 130.0f;
    float RopeDisablePosY = 664.0f;
    float ShopMobDisablePosY = 200.0f;
    float RestoreButtonEnableY = -100.0f;
    float RopeEnablePosY = 165.0f;
    float ShopMobEnablePosY = -360.0f;
    float FullBoxDisable = -1500.0f;
    /// <summary>
    /// Number of seconds the ad button stays disabled after DoCountTimer.
    /// </summary>
    private float MaxTime = 180.0f;

    /// <summary>
    /// Diamond price of one gacha draw. PACKAGE_COST is indexed by the package index passed to
    /// PurchasePackage.
    /// </summary>
    private int GachaCost = 300;
    public int[] PACKAGE_COST = new int[] { 1000, 2000, 5000 };

    #endregion
    #region Product ID
    /// <summary>
    /// Store product IDs. returnGoods maps button indexes 0–5 to them in this order, and
    /// GivePurchaseReward maps them back to rewards.
    /// </summary>
    private string IAP_NOADS = "ugacha_noads";
    private string IAP_DIA_LV1 = "ugacha_300dia";
    private string IAP_DIA_LV2 = "ugacha_1000dia";
    private string IAP_DIA_LV3 = "ugacha_1800dia";
    private string IAP_DIA_LV4 = "ugacha_4000dia";
    private string IAP_DIA_LV5 = "ugacha_15000dia";

    /// <summary>
    /// Diamonds granted per product; the analytics labels in GivePurchaseReward report these same
    /// amounts.
    /// </summary>
    private int REWARD_DIACOUNT_LV1 = 1000;
    private int REWARD_DIACOUNT_LV2 = 3500;
    private int REWARD_DIACOUNT_LV3 = 6500;
    private int REWARD_DIACOUNT_LV4 = 14000;
    private int REWARD_DIACOUNT_LV5 = 50000;
    #endregion

    #region STRING
    /// <summary>
    /// Receipt validation endpoints; sendPostReceipt switches to the second one in debug builds.
    /// </summary>
    string receiptUrl = "https://api.receipts.example/v3/receipt/validation";
    string receiptDevUrl = "https://dev.receipts.example/v3/receipt/validation";
    string gameID = string.Empty;
    /// <summary>
    /// Sent as the uuid form field unless a device UUID can be loaded.
    /// </summary>
    string uuid = "0000";
    #endregion

    void Awake()
	{
		Instance = this;
        tracker = gameObject.AddComponent<PercentTracker>();
        InitializePurchasing();
	}

    void Start() {
        // Leaves the countdown off and the ad button enabled when the scene starts.
        StopTimer();
    }

    #region Timer
    void Update() {
        if (!StartCount)
            return;
        // CurrentTime drops by each frame's time and the label is refreshed every frame; once it
        // reaches zero or below, StopTimer re-enables the ad button.
        if (CurrentTime > 0.0f) {
            CurrentTime -= Time.deltaTime;
            TimerText.text = FormatSeconds(CurrentTime);
        } else {
            StopTimer();
        }
    }

    /// <summary>
    /// Disables the ad button and starts a MaxTime countdown that Update drives; calling it again
    /// restarts from 180 seconds.
    /// </summary>
    public void DoCountTimer() {
        StartCount = true;
        TimerText.enabled = true;
        ADSButton.enabled = false;
        ADSButtonImage.color = ADSDisableColor;
        CurrentTime = MaxTime;
        VideoImage.color = VideoImageDisableColor;
    }

    void StopTimer() {
        StartCount = false;                
        TimerText.enabled = false;
        ADSButton.enabled = true;
        ADSButtonImage.color = ADSEnableColor;
        VideoImage.color = VideoImageEnableColor;
    }

    string FormatSeconds(float elapsed) {
        // For example, 125.7 seconds truncates to 125, giving 2 minutes and 5 seconds, shown as
        // "02 : 05". Hours are dropped, and the 180-second maximum never reaches one.
        int floorM = (int)elapsed % 3600 / 60;
        int floorS = (int)(elapsed % 3600) % 60;
        return System.String.Format("{0:00} : {1:00}", floorM, floorS);
    }
    #endregion

    #region Common Button

    public void PurchaseRandomGacha(int index) {
        // The supply cap is checked before the diamond balance, so a player short on both sees
        // only the supply message. Diamonds are deducted before the gacha panel opens.
        if (DataManager.CurrentSupplyCount >= DataManager.MaxSupplyCount) {
            UIManager.Instance.SupplyDenied(Color.red);
            return;
        }

        if (DataManager.Diamonds < GachaCost) {
            Debug.Log("NoMoney");
            UIManager.Instance.DiaDenied();
            return;
        }

        DataManager.SetDia(false, GachaCost);
        // The object is activated before SetEnable because the gacha manager fills its race and
        // index lists in Awake, which Unity runs on first activation.
        RandomGachaManager.gameObject.SetActive(true);
        RandomGachaManager.SetEnable(index);
    }

    public void PurchasePackage(int index) {
        // An index outside PACKAGE_COST throws IndexOutOfRangeException before any check. Indexes
        // 1 and 2 call the package 2 and 3 handlers, and the cost is deducted after the handler
        // runs.
        int buyCost = PACKAGE_COST[index];
        if (DataManager.Diamonds < buyCost) {
            Debug.Log("NoMoney");
            UIManager.Instance.DiaDenied();
            return;
        }

        switch (index) {
            case 1:
                DataManager.OnPurchasePackage_2();
                break;
            case 2:
                DataManager.OnPurchasePackage_3();
                break;
        }
        DataManager.SetDia(false, buyCost);
    }

    #endregion

    #region Enable Disable
    public void SetEnable()
	{
        InappShopIsEnable = true;
        CoinAnimationManager.Instance.SetInstanceGet();
        UIManager.Instance.DoPanelUp();
        // Tweens are killed before positions are reset, so a hide animation still running from
        // SetDisable cannot move pieces after the snap, and its OnComplete does not deactivate the
        // reopened panel.
        DoKillAll();

        BackGroundImage.color = Color.clear;
        InappFullBox.anchoredPosition = new Vector2(InappFullBox.anchoredPosition.x, FullBoxDisable);
        TheRope.anchoredPosition = new Vector2(TheRope.anchoredPosition.x, RopeDisablePosY);
        TheRopeMonster.anchoredPosition = new Vector2(TheRopeMonster.anchoredPosition.x, ShopMobDisablePosY);
        RestoreButton.anchoredPosition = new Vector2(RestoreButton.anchoredPosition.x, RestoreButtonDisableY);
        // Integer Random.Range excludes the upper bound, so any entry of RandomTexts can be
        // picked; the text is then typed out over one second.
        string text = RandomTexts[UnityEngine.Random.Range(0, RandomTexts.Length)];
        SpeachText.DOKill();
        SpeachText.text = string.Empty;
        SpeachText.DOText(text, 1);
        SpeachBubble.localScale = Vector2.zero;
        // Staggered entry: the full box starts after 0.1 s, the background fades over BGDuration,
        // the rope and restore button slide for 0.7 s, the monster bounces in after 0.3 s, and the
        // speech bubble scales up after 0.4 s.
        InappFullBox.DOAnchorPosY(FullBoxEnable, 0.3f).SetDelay(0.1f).SetEase(Ease.Linear);
        BackGroundImage.DOColor(BGEnableColor, BGDuration);
        TheRope.DOAnchorPosY(RopeEnablePosY, 0.7f).SetEase(Ease.OutQuad);
        RestoreButton.DOAnchorPosY(RestoreButtonEnableY, 0.7f).SetEase(Ease.OutQuad);
        TheRopeMonster.DOAnchorPosY(ShopMobEnablePosY, 0.5f).SetEase(Ease.OutBounce).SetDelay(0.3f);
        SpeachBubble.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutQuad).SetDelay(0.4f);
        // The No Ads / Double Coin button is greyed out only when both flags are already set.
        SetNoAdsButtons(DataManager.DOUBLECOIN && DataManager.NOADS);
        RandomGachaManager.SetDisable();
    }

    private void SetNoAdsButtons(bool tru) {
        // A value of true means the item is already owned: the button gets the disabled colour,
        // becomes unclickable, and each extra graphic is hidden.
        ButtonImage.color = tru ? DisableColor : EnableColor;
        NoAdsDoubleCoinButton.enabled = !tru;

        for (int i = 0; i < EnableGraphics.Length; i++) {
            EnableGraphics[i].enabled = !tru;
        }
    }

	public void SetDisable()
	{
        UIManager.Instance.DoPanelDown();
		InappShopIsEnable = false;
        SpeachText.DOText(string.Empty, 0.5f);
        DoKillAll();
        RestoreButton.DOAnchorPosY(RestoreButtonDisableY, 0.2f).SetEase(Ease.InSine);
        // The panel is deactivated only when the rope finishes its 0.2 s exit, so it stays visible
        // while the pieces slide out.
        TheRope.DOAnchorPosY(RopeDisablePosY, 0.2f).SetEase(Ease.InSine).OnComplete(() => {
            myPanel.DoDeactive();
        });
    }
	#endregion

    void DoKillAll() {
        BackGroundImage.DOKill();
        TheRope.DOKill();
        TheRopeMonster.DOKill();
        SpeachBubble.DOKill();
        RestoreButton.DOKill();
    }

    #region Purchase Function
    /// <summary>
    /// Picks the reward by product ID. The tracker and reward sound run for any ID, but only the
    /// six registered IDs change data: No Ads also greys out its button at once, and each diamond
    /// pack adds diamonds, notifies adManager and logs an analytics event.
    /// </summary>
    public void GivePurchaseReward(PurchaseEventArgs args) {
        string itemName = args.purchasedProduct.definition.id;

        SendPercentTracker(itemName);
        SoundManager.Instance.OnRewardSuccess();
        if (itemName.Equals(IAP_NOADS)) {
            DataManager.OnPurchaseNoAdsDoubleCoin();
            SetNoAdsButtons(true);
        } else if (itemName.Equals(IAP_DIA_LV1)) {
            DataManager.SetDia(true, REWARD_DIACOUNT_LV1);
            adManager.DoRewardDia();
            GameManager.sendAnalyticsLog("인앱 결제", "다이아몬드", "다이아 1000");
        } else if (itemName.Equals(IAP_DIA_LV2)) {
            DataManager.SetDia(true, REWARD_DIACOUNT_LV2);
            adManager.DoRewardDia();
            GameManager.sendAnalyticsLog("인앱 결제", "다이아몬드", "다이아 3500");
        } else if (itemName.Equals(IAP_DIA_LV3)) {
            DataManager.SetDia(true, REWARD_DIACOUNT_LV3);
            adManager.DoRewardDia();
            GameManager.sendAnalyticsLog("인앱 결제", "다이아몬드", "다이아 6500");
        } else if (itemName.Equals(IAP_DIA_LV4)) {
            DataManager.SetDia(true, REWARD_DIACOUNT_LV4);
            adManager.DoRewardDia();
            GameManager.sendAnalyticsLog("인앱 결제", "다이아몬드", "다이아 14000");
        } else if (itemName.Equals(IAP_DIA_LV5)) {
            DataManager.SetDia(true, REWARD_DIACOUNT_LV5);
            adManager.DoRewardDia();
            GameManager.sendAnalyticsLog("인앱 결제", "다이아몬드", "다이아 50000");
        }        
    }

    private void SendPercentTracker(string itemName) {
        if (tracker == null) {
            return;
        }
        tracker.triggerInAppPurchase(itemName);
    }

    #region Purchase Callback
    void OnStartPurchase() {
        LoadingPanel.Instance.SetEnable();
    }

    void OnRealeasePurchase() {
        LoadingPanel.Instance.SetDisable();
    }
    #endregion

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
        Debug.Log("Successsss purachsedddddd \t\t*************");
        StartCoroutine(sendPostReceipt(args));
        // Returning Complete tells Unity IAP the transaction is finished at once; the reward
        // itself is granted later by sendPostReceipt.
        return PurchaseProcessingResult.Complete;
    }
    #endregion    

    bool IsInitialized() {
        Debug.Log("m_StoreExtensionProvider : " + (m_StoreController != null));
        Debug.Log("m_StoreExtensionProvider : " + (m_StoreExtensionProvider != null));
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Called by Unity IAP once UnityPurchasing.Initialize succeeds. Until then IsInitialized is
    /// false and PurchaseInapplItems takes its failure branch.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error) {
        Debug.Log("\t****\tInitialized Failed");
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
        Debug.Log("\t****\tOnPurchaseFailed" + failureReason);
        // Hides the loading panel shown by PurchaseInapplItems; no reward is given.
        OnRealeasePurchase();
    }

    void InitializePurchasing() {
        // Both store handles are static, so after a successful initialization a second instance
        // skips registering the products again.
        if (IsInitialized()) {
            Debug.Log("init return");
            return;
        }

        string os = string.Empty;
        os = "GooglePlay";

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // No Ads is non-consumable, so its receipt stays on the product and RestorePurchase can
        // check hasReceipt; diamond packs are consumable and can be bought repeatedly. Each ID is
        // used unchanged as the Google Play ID.
        builder.AddProduct(IAP_NOADS, ProductType.NonConsumable, new IDs { { IAP_NOADS, os } });
        builder.AddProduct(IAP_DIA_LV1, ProductType.Consumable, new IDs { { IAP_DIA_LV1, os } });
        builder.AddProduct(IAP_DIA_LV2, ProductType.Consumable, new IDs { { IAP_DIA_LV2, os } });
        builder.AddProduct(IAP_DIA_LV3, ProductType.Consumable, new IDs { { IAP_DIA_LV3, os } });
        builder.AddProduct(IAP_DIA_LV4, ProductType.Consumable, new IDs { { IAP_DIA_LV4, os } });
        builder.AddProduct(IAP_DIA_LV5, ProductType.Consumable, new IDs { { IAP_DIA_LV5, os } });
        // Initialization runs asynchronously and reports to OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Button entry point: index 0 is No Ads and 1–5 are the diamond packs, per returnGoods. The
    /// loading panel is shown first, and each branch that does not start a purchase hides it again;
    /// a started purchase is closed by OnPurchaseFailed or by sendPostReceipt.
    /// </summary>
    public void PurchaseInapplItems(int index) {
        gameID = Percent.Config.GAME_ID.ToString();
        OnStartPurchase();

        if (IsInitialized()) {
            // An index outside 0–5 gives an empty ID, which matches no registered product and
            // takes the failure branch.
            Product product = m_StoreController.products.WithID(returnGoods(index));

            if (product != null && product.availableToPurchase) {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            } else {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found"
                           + " or is not available for purchase");
                OnRealeasePurchase();
            }
        } else {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            OnRealeasePurchase();
        }
    }

    IEnumerator sendPostReceipt(PurchaseEventArgs args) {
        Debug.Log("Start receipt validation");

        string os = "android";
        string payload = buildAndroidPayload(args);
        Debug.Log("receipt payload built");

        gameID = Percent.Config.GAME_ID.ToString();

        if (Percent.UUIDLoader.hasUUID()) {
            uuid = Percent.UUIDLoader.tryGetUUID();
        }

        // Posts four form fields: platform, game ID, device UUID and the JSON built by
        // buildAndroidPayload.
        WWWForm data = new WWWForm();
        data.AddField("os", os);
        data.AddField("gameId", gameID);
        data.AddField("uuid", uuid);
        data.AddField("payload", payload);

        string url = receiptUrl;
        Debug.Log("url : " + url + data.data.ToString());
        if (Debug.isDebugBuild) {
            url = receiptDevUrl;
        }

        WWW www = new WWW(url, data);

        float timer = 0.0f;

        // The wait is measured in frame time. After more than 10 seconds without a reply, the
        // reward is granted anyway, the loading panel is hidden and the request is disposed.
        while (!www.isDone) {
            if (timer > 10.0f)//10초 
            {
                Debug.Log("Receipt request time expired");
                GivePurchaseReward(args);
                OnRealeasePurchase();
                www.Dispose();
                yield break;
            }
            timer += Time.deltaTime;
            yield return null;
        }


        yield return www;

        // Only a reply of exactly "false" withholds the reward; "true" and any other text both
        // grant it.
        if (www.text.Equals("false")) {
            www.Dispose();
            //android payload it is wrong !!
            Debug.Log("Purchase Failed");
            OnRealeasePurchase();
            yield break;
        }

        if (www.text.Equals("true")) {
            Debug.Log("Receipt validation SUCCESS. It's valid receipt.");
            GivePurchaseReward(args);
            OnRealeasePurchase();
        } else {
            Debug.Log("Receipt validation No Response.");
            GivePurchaseReward(args);
            OnRealeasePurchase();
        }
        www.Dispose();
    }

    string buildAndroidPayload(PurchaseEventArgs args) {
        StringBuilder builder = new StringBuilder();
        // Builds {"packageName":...,"productId":...,"token":...} from the app identifier, the
        // product ID and the Google Play purchase token.
        builder.Append("{\"packageName\":\"");

        //append packageName
        builder.Append(Application.identifier);
        builder.Append("\",\"productId\":\"");

        //append product Id
        builder.Append(args.purchasedProduct.definition.id);
        builder.Append("\",\"token\":\"");

        string _recipt = args.purchasedProduct.receipt;

        // Unity IAP's receipt is JSON whose Payload string holds the store's own JSON escaped
        // inside it, with a json entry followed by a signature entry.
        JSONObject _reciptJson = JSONObject.Parse(_recipt);
        string _payload = _reciptJson.GetString("Payload");
        _payload = _payload.Replace("\\", string.Empty);//necessary to get the mixed json string into one token

        //this json object will have a escape slash 
        int plus_1 = 7;
        // Both offsets assume the exact quoting left once backslashes are removed: the cut starts
        // a fixed distance past the word json and ends a fixed distance before the word signature,
        // leaving the inner purchase JSON for parsing.
        int minus_1 = 3;

        _payload = _payload.Substring(_payload.IndexOf("json") + plus_1);//remove from the beginning of the string until the json data  token start
        _payload = _payload.Remove(_payload.IndexOf("signature") - minus_1); //remove signature and the end contents from the json response string 

        JSONObject _payJson = JSONObject.Parse(_payload);
        // The purchase token is the only value taken from the inner JSON.
        string _token = _payJson.GetString("purchaseToken");

        builder.Append(_token);
        builder.Append("\"}");

        return builder.ToString();
    }

    /// <summary>
    /// Any index other than 0–5 returns an empty string.
    /// </summary>
    string returnGoods(int index) {
        string returnType = string.Empty;
        if (index.Equals(0)) {
            returnType = IAP_NOADS;
        } else if (index.Equals(1)) {
            returnType = IAP_DIA_LV1;
        } else if (index.Equals(2)) {
            returnType = IAP_DIA_LV2;
        } else if (index.Equals(3)) {
            returnType = IAP_DIA_LV3;
        } else if (index.Equals(4)) {
            returnType = IAP_DIA_LV4;
        } else if (index.Equals(5)) {
            returnType = IAP_DIA_LV5;
        }
        return returnType;
    }

    /// <summary>
    /// Needs the store to be initialized, because m_StoreController is read directly. Restoring
    /// grants only No Ads / Double Coin, and only when that product carries a receipt; the loading
    /// panel is shown and hidden again before returning.
    /// </summary>
    public void RestorePurchase() {
        OnStartPurchase();
        //android restore purchase !!
        bool _isAndroidRestore = false;
        _isAndroidRestore = true;

        if (_isAndroidRestore) {
            Debug.Log("Called RestorePurchase In Android");

            if (m_StoreController.products.WithID(IAP_NOADS).hasReceipt) {
                Debug.Log("Restore NoAds");
                DataManager.OnPurchaseNoAdsDoubleCoin();
            }            
            
            OnRealeasePurchase();
        } else if (Application.platform == RuntimePlatform.IPhonePlayer ||
                   Application.platform == RuntimePlatform.OSXPlayer) {
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.

            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then no purchases
                // are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");

                if (result) {
                    if (m_StoreController.products.WithID(IAP_NOADS).hasReceipt) {
                        Debug.Log("Restore NoAds");
                        DataManager.OnPurchaseNoAdsDoubleCoin();
                    }                     

                    OnRealeasePurchase();
                    Debug.Log("****************\t\t\tRestore Successsss\t\t\t****************");
                } else {
                    // Restoration failed.
                    OnRealeasePurchase();
                    Debug.Log("****************\t\t\tRestore Failedddddd\t\t\t****************");
                }
            });
        }
        OnRealeasePurchase();
    }
}

/*
 * Runs a rewarded-video flow around a flying on-screen object. A random 180 to 300 second timer
 * shows the object, which crosses the screen in 12 seconds while bobbing and carries a randomly
 * rolled gold, diamond or potion reward. Ads are shown through the IronSource agent, whose static
 * events pause game time and music while an ad is open and grant the reward when it is watched;
 * with NOADS set the reward is granted at once. The static MobObjisShowing flag stops the timer
 * while the object is up, and granting plays a staggered physics drop of reward icons.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using IronSourceJSON;
using Percent.Event;
using UnityEngine;

public class ADManager : MonoBehaviour
{
    public RectTransform MobObject;
    /// <summary>
    /// The object enters at x -700 and leaves at x 700; vertically only MobEnd.y is used, as the
    /// centre of the ±50 bob.
    /// </summary>
    private Vector2 MobStart = new Vector2(-700f, -100f);
    private Vector2 MobEnd = new Vector2(700f, -150f);

    private const string AndroidKey = "YOUR_IRONSOURCE_ANDROID_APP_KEY";
    private const string IOSKey = "YOUR_IRONSOURCE_IOS_APP_KEY";
    private PercentTracker tracker;

    /// <summary>
    /// Static so other code can read it; while true, Update stops counting toward the next
    /// appearance.
    /// </summary>
    public static bool MobObjisShowing;

    /// <summary>
    /// RandomMaxTime is the delay drawn by SetRandom, and currentMaxTime is the time counted toward
    /// it so far.
    /// </summary>
    private float RandomMaxTime, currentMaxTime;
     

    public Sprite[] RewardSprites;

    /// <summary>
    /// Set by GetSetRandomReward each time the object appears, so an in-game reward pays what was
    /// rolled at the object's last appearance.
    /// </summary>
    private RewardType currentRewardType;
    /// <summary>
    /// Chooses OnVideoReward's branch: INAPP pays potions through the shop path, and anything else
    /// pays the rolled reward.
    /// </summary>
    private CalledPosition currentRewardPosition;
    private int RewardCount;

    public RewardDropItems[] RewardGolds;
    public RewardDropItems[] RewardDias;
    public RewardDropItems[] RewardPotions;

    /// <summary>
    /// Filled in Awake in gold, diamond, potion order. The drop coroutines index it with
    /// (int)RewardType, so this order must match the enum's numbering.
    /// </summary>
    private List<RewardDropItems[]> rewardItemsList = new List<RewardDropItems[]>();

    private int GetPotionInInappShop = 1;

    void Awake()
    {
        IronSource.Agent.setUserId(SystemInfo.deviceUniqueIdentifier);
        // Starts the SDK with the Android key for the rewarded video, banner and interstitial
        // units.
        IronSource.Agent.init(AndroidKey,
            new string[] {IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.BANNER, IronSourceAdUnits.INTERSTITIAL});

        IronSource.Agent.shouldTrackNetworkState(true);
        IronSource.Agent.validateIntegration();
        IronSource.Agent.setAdaptersDebug(false);
        tracker = gameObject.AddComponent<PercentTracker>();
        // add event listeners

        // declaration: public static event System.Action onRewardedVideoAdOpenedEvent
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        // declaration: public static event System.Action onRewardedVideoAdClosedEvent
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        // declaration: public static event System.Action onRewardedVideoAdEndedEvent
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
        // declaration: public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        // declaration: public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
        // declaration: public static event Action<bool> onRewardedVideoAvailabilityChangedEvent
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;

        // Draws the first delay and hides the object; SetMobObject(false) redraws the delay as
        // well, so the count starts from zero either way.
        SetRandom();
        SetMobObject(false);

        rewardItemsList.Add(RewardGolds);
        rewardItemsList.Add(RewardDias);
        rewardItemsList.Add(RewardPotions);

        // Every drop icon stays hidden until a reward is granted.
        SetOffAllRewardItems();
    }

    void Update()
    {
        if (MobObjisShowing)
            return;

        // Time.deltaTime is scaled, so the count halts while the ad-open handler holds timeScale
        // at 0. For example, with RandomMaxTime 240 the object appears on the first frame after
        // about 240 scaled seconds.
        if (currentMaxTime < RandomMaxTime)
            currentMaxTime += Time.deltaTime;
        else
        {
            SetMobObject(true);
        }

    }

    /// <summary>
    /// Forces the object onto the screen at once through the instance held by InappManager,
    /// skipping the timer.
    /// </summary>
    public static void DoShowRewardMob()
    {
        InappManager.Instance.adManager.SetMobObject(true);
    }

    private void SetMobObject(bool tru)
    {
        MobObject.gameObject.SetActive(tru);
        // Kills the running move and bob tweens without completing them, so a stale OnComplete
        // cannot hide a fresh pass or start a second bob loop.
        MobObject.DOKill(false);
        MobObjisShowing = tru;

        if (tru)
        {
            // The reward is rolled before the pass begins, so it stays fixed for the whole flight.
            GetSetRandomReward();
            MobObject.anchoredPosition = MobStart;
            // After 12 s at constant speed the pass ends by hiding the object, which also redraws
            // the delay.
            MobObject.DOAnchorPosX(MobEnd.x, 12f).SetEase(Ease.Linear).OnComplete(() => { SetMobObject(false); });
            MobObjDOMoveY();
        }
        else
        {
            // Hiding always restarts the countdown with a new random delay.
            SetRandom();
        }
    }

    /// <summary>
    /// Bobs between y -200 and y -100, one second each way, by starting the next leg from each
    /// leg's OnComplete. Only DOKill in SetMobObject ends this chain.
    /// </summary>
    private void MobObjDOMoveY()
    {
        MobObject.DOAnchorPosY(MobEnd.y - 50f, 1f).SetEase(Ease.InSine).OnComplete(() =>
        {
            MobObject.DOAnchorPosY(MobEnd.y + 50f, 1f).SetEase(Ease.InSine).OnComplete(() =>
            {
                MobObjDOMoveY();
            });
        });
    }

    private void GetSetRandomReward()
    {
        // Integer Random.Range excludes its maximum, so the index is 0, 1 or 2. The matching
        // counts are 5000–7499, 200–299, or 2–3.
        int rewardIndex = Random.Range(0,3);
        switch (rewardIndex)
        {
            case 0:
                RewardCount = Random.Range(5000, 7500);
                break;
            case 1:
                RewardCount = Random.Range(200, 300);
                break;
            case 2:
                RewardCount = Random.Range(2, 4);
                break;
        }

        // The index doubles as the RewardType value. OnVideoReward uses it to pick the currency,
        // and SetRewarditems uses it to pick the icon set.
        currentRewardType = (RewardType)rewardIndex;
    }

    /// <summary>
    /// Plays the drop for the rolled reward type. Each icon of that set is shown at a random spot
    /// above the screen, spun and pushed down, one every 0.025 s, so they fall staggered.
    /// </summary>
    IEnumerator SetRewarditems()
    {
        int index = (int)currentRewardType;
        SetOffAllRewardItems();
       
       
        
        // One WaitForSeconds instance is reused for every step; it waits in scaled time.
        WaitForSeconds t = new WaitForSeconds(0.025f);
        
        for (int i = 0; i < rewardItemsList[index].Length; i++)
        {
            RewardDropItems CurrentDropItem = rewardItemsList[index][i];
            CurrentDropItem.gameObject.SetActive(true);
            // x is in [-500, 500] and y in [350, 450], in anchored units.
            CurrentDropItem.myRect.anchoredPosition = new Vector2(Random.Range(-500f, 500f), 350f + Random.Range(0f, 100f));
            CurrentDropItem.myRig.AddTorque(Random.Range(10f, 20f));
            // Random.Range(0f, -15f) gives a downward impulse of 0 to 15.
            CurrentDropItem.myRig.AddForce(new Vector2(0f, Random.Range(0f, -15f)), ForceMode2D.Impulse);
            yield return t;
        }
        
        
        
    }

    /// <summary>
    /// Plays only the diamond animation; no currency is added here.
    /// </summary>
    public void DoRewardDia()
    {
        StartCoroutine(RewardCoroutine(RewardType.DIA));
    }

    public void DoRewardPotions()
    {
        StartCoroutine(RewardCoroutine(RewardType.POTION));
    }
    
    /// <summary>
    /// The same staggered drop as SetRewarditems, but for the given type instead of the rolled one.
    /// </summary>
    IEnumerator RewardCoroutine( RewardType type)
    {
        int index = (int)type;
        SetOffAllRewardItems();
        
       
        
        WaitForSeconds t = new WaitForSeconds(0.025f);
        
        for (int i = 0; i < rewardItemsList[index].Length; i++)
        {
            RewardDropItems CurrentDropItem = rewardItemsList[index][i];
            CurrentDropItem.gameObject.SetActive(true);
            CurrentDropItem.myRect.anchoredPosition = new Vector2(Random.Range(-500f, 500f), 350f + Random.Range(0f, 100f));
            CurrentDropItem.myRig.AddTorque(Random.Range(10f, 20f));
            CurrentDropItem.myRig.AddForce(new Vector2(0f, Random.Range(0f, -15f)), ForceMode2D.Impulse);
            yield return t;
        }
        
        
        
    }

    private void SetOffAllRewardItems()
    {
        for (int i = 0; i < RewardGolds.Length; i++)
        {
            RewardGolds[i].gameObject.SetActive(false);
        }
        
        for (int i = 0; i < RewardDias.Length; i++)
        {
            RewardDias[i].gameObject.SetActive(false);
        }
        
        for (int i = 0; i < RewardPotions.Length; i++)
        {
            RewardPotions[i].gameObject.SetActive(false);
        }
    }

    private void SetRandom()
    {
        // Float Random.Range includes both ends, so the next appearance comes 180 to 300 seconds
        // after hiding.
        RandomMaxTime = Random.Range(180f, 300f) ;

        currentMaxTime = 0f;
    }


    // 이벤트 함수들

    void RewardedVideoAvailabilityChangedEvent(bool available)
    {
    }

    /// <summary>
    /// Saves the monsters before the ad takes over. It then stores timeScale and the BGM mute
    /// setting so the close handler can restore them, and freezes the game while the ad is open.
    /// </summary>
    void RewardedVideoAdOpenedEvent()
    {
        MixManager.Instance.SaveAllMonstersToDB();

        tempTime = Time.timeScale;
        Time.timeScale = 0;
        // What gets restored later is this setting flag, not the source's current mute state.
        tempBGM = SoundManager.Instance.BGMmuted;
        SoundManager.Instance.BGMSource.mute = true;

    }

    void RewardedVideoAdEndedEvent()
    {
        
    }
    private float tempTime;
    private bool tempBGM;

    /// <summary>
    /// Undoes the open handler and hides the loading panel shown when the ad was requested.
    /// </summary>
    void RewardedVideoAdClosedEvent()
    {
        SoundManager.Instance.BGMSource.mute = tempBGM;
        Time.timeScale = tempTime;
        
        LoadingPanel.Instance.SetDisable();
    }

    /// <summary>
    /// The path that grants a watched ad's reward.
    /// </summary>
    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        OnVideoReward();
    }

    /// <summary>
    /// The open handler did not run, so only the loading panel needs hiding.
    /// </summary>
    void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
        LoadingPanel.Instance.SetDisable();
        
    }

    /// <summary>
    /// Entry point for the flying object's reward. The reward arrives later through the rewarded
    /// event, unless NOADS grants it immediately; either way the object is hidden and the countdown
    /// restarts.
    /// </summary>
    public void ShowRewardADS()
    {
        currentRewardPosition = CalledPosition.INGAME;

        
        if (DataManager.NOADS)
        {
            SetMobObject(false);
            OnVideoReward();
            LoadingPanel.Instance.SetDisable();
        }
        else
        {
            LoadingPanel.Instance.SetEnable();
            IronSource.Agent.showRewardedVideo();
        }

        SetMobObject(false);
    }



    /// <summary>
    /// Same flow for the in-app shop, but marked INAPP so OnVideoReward pays one potion instead of
    /// the rolled reward.
    /// </summary>
    public void ShowRewardADSInInappShop()
    {
        currentRewardPosition = CalledPosition.INAPP;


        if (DataManager.NOADS)
        {
            SetMobObject(false);
            OnVideoReward();
            LoadingPanel.Instance.SetDisable();
        }
        else
        {
            LoadingPanel.Instance.SetEnable();
            IronSource.Agent.showRewardedVideo();
        }

        SetMobObject(false);

    }
    

    public void OnVideoReward()
    {
        SoundManager.Instance.OnRewardSuccess();

        tracker.triggerSeeAdsReward();

        // The shop branch ignores the rolled reward. It drops potion icons, adds
        // GetPotionInInappShop potions, calls InappManager's DoCountTimer, then returns.
        if (currentRewardPosition.Equals(CalledPosition.INAPP))
        {
            DoRewardPotions();
            DataManager.SetPotion(true, GetPotionInInappShop);
            InappManager.Instance.DoCountTimer();
            GameManager.sendAnalyticsLog("광고 호출", "비디오 광고" ,"인앱 상점");
           return;
        }
        GameManager.sendAnalyticsLog("광고 호출", "비디오 광고" ,"요정 호출");
        // For example, if the pass rolled DIA with a count of 250, the diamond icons drop and
        // SetDia(true, 250) is called.
        StartCoroutine(SetRewarditems());

        switch (currentRewardType)
        {
            case RewardType.GOLD:
                DataManager.SetCoin(true, RewardCount);
                break;
            case RewardType.DIA:
                DataManager.SetDia(true, RewardCount);
                break;
            case RewardType.POTION:
                DataManager.SetPotion(true, RewardCount);
                break;
        }
    }
    

    /// <summary>
    /// Forwards app pause and resume to the SDK.
    /// </summary>
    void OnApplicationPause(bool isPaused)
    {
        IronSource.Agent.onApplicationPause(isPaused);
    }
}

/*
 * Runs the fight loop between the player's spawned monsters and a wave of enemies, and drives the
 * HP gauges and head markers that show it. Update watches both sides while StartFight is set and
 * starts the DelayReset coroutine once one side is wiped. DelayReset plays the win or loss
 * sequence and fires GameManager.OnResetFight, which this class handles by moving the stage up or
 * down. It then calls SpawnBoss for the next wave. Each enemy slide-in sets StartFight again when
 * it ends, and a rebirth stops the pending coroutine and restarts from a fresh stage-0 wave.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EZ_Pooling;
using UnityEngine;
using UnityEngine.UI;

public class FightManager : MonoBehaviour {

    public static         FightManager Instance;

    [Header("Stage Information")]
    public                Transform[]  BackGrounds;
    public                Color[]      BackGroundColors;

    [Space(15)]
    [Header("MobArrays")]
    public                Transform[] NormalEnemyObjs;
    public                Transform[] MiddleBossObjs;
    public                Transform[] BossObjs;
    public                Transform[] BigBossObjs;

    public bool StartFight;
    public static bool isSuccess;
    [HideInInspector]
    public               int CurrentClearReward;
    /// <summary>
    /// Player totals come from the spawned monsters and boss totals from bossMobList;
    /// SetHeadsDistance compares the two current values.
    /// </summary>
    float MaxHP;
    float CurrentHP;
    float BossMaxHP;
    float BossCurrentHP;
    public               Image       Player_HPGage;
    public               Image       Enemy_HPGage;
    [Space(20)]
    [Header("Columns")]
    public               Transform   SetOffBoxHead;
    public               Color[]     ColorByRace;
    public               Color       FightGridOnColor;
    public               Color       FightGridClearColor;
    public               Color       FlashDisableColor;
    public               Color       ConditionDisableColor;
    public               Color       ConditionEnableColor;

    public PlayerHead playerHeadObj;
    public EnemyHead BossHeadObj;
    public Transform PoolingManager;
    public List<Boss>   bossMobList     = new List<Boss>();
    /// <summary>
    /// While true, Update skips the win/loss check. DelayReset sets it, and the enemy slide-in
    /// tweens in SpawnBoss and SpawnBossOnRebirth clear it when they finish.
    /// </summary>
    public bool         needWating = false;

    /// <summary>
    /// These times set the pacing of DelayReset. With the values shown, the win and loss waits of
    /// fadeInTime + DelayTime * 0.75 come to 2 + 1.5 = 3.5 seconds.
    /// </summary>
    float fadeInTime    = 2,
          fadeOutTime   = 1,
          DelayTime     = 2;

    /// <summary>
    /// Hooks the stage-change and rebirth events and picks a first background before Start runs.
    /// </summary>
    void Awake() {
        Instance = this;
        GameManager.OnResetFight    += OnResetFight;
        GameManager.OnRebirth       += OnRebirth;
        GetNewMaps();
    }
    bool isRealeasingGage = false;

    void OnRebirth() {
        StartFight = false;
        // DelayReset is started by name, so it can be stopped by name here; this cancels any
        // win/loss sequence still in progress.
        StopCoroutine("DelayReset");
        playerHeadObj.myTransform.DOKill();
        BossHeadObj.myTransform.DOKill();
        GetNewMaps();

        // Walks backwards so that any entry leaving the list during despawn does not shift the
        // indices still to be visited. The list is then cleared outright.
        for (int i = bossMobList.Count - 1; i >= 0; i--)
            GameManager.SetDespawn(bossMobList[i].myTransform);
        bossMobList.Clear();

        StartFightOnRebirth();
    }

    void Start() {
        StartCoroutine("DelayStart");
    }

    /// <summary>
    /// OnFightStart runs 0.1 seconds after Start, not in the same frame.
    /// </summary>
    IEnumerator DelayStart() {
        yield return new WaitForSeconds(0.1f);
        OnFightStart();
    }

    void Update() {
        // needWating keeps this from starting DelayReset again on every frame while a sequence or
        // a spawn tween is running.
        if (needWating) return;
        if (StartFight) {

            bool checkMonsters = false;
            for (int i = 0; i < MixManager.Instance.CurrentSpawnedMonster.Count; i++) {
                if (MixManager.Instance.CurrentSpawnedMonster[i].isAlive) {
                    checkMonsters = true;
                    break;
                }
            }

            // A win needs at least one living monster and no living enemy; with no living monster
            // it is a loss, even when the last enemy fell in the same frame.
            if (checkMonsters) {
                // A win is reported only when no entry in bossMobList is alive; an empty list
                // counts as all dead.
                if (!CheckBossIsAlive())
                    StartCoroutine("DelayReset", true);
            } else {
                StartCoroutine("DelayReset", false);
            }
        }
    }

    public bool CheckBossIsAlive() {
        bool r = false;

        for (int i = 0; i < bossMobList.Count; i++) {
            if (bossMobList[i].isAlive) {
                r = true;
                break;
            }
        }

        return r;
    }

    /// <summary>
    /// Turns on exactly one randomly chosen background and matches the camera's clear colour to it.
    /// </summary>
    public void GetNewMaps() {
        int currentBackIndex = UnityEngine.Random.Range(0, BackGrounds.Length);

        for (int i = 0; i < BackGrounds.Length; i++)
            BackGrounds[i].gameObject.SetActive(i.Equals(currentBackIndex));

        Camera.main.backgroundColor = BackGroundColors[currentBackIndex];
    }

    /// <summary>
    /// Plays the end-of-wave sequence. tru is true for a win and is stored in isSuccess, which the
    /// OnResetFight handler reads when the event fires.
    /// </summary>
    IEnumerator DelayReset(bool tru) {
        needWating = true;
        // The StartFight check stops a second DelayReset from running the sequence again once the
        // first has cleared StartFight.
        if (!StartFight) yield break;
        StartFight      = false;

        for (int i = 0; i < MixManager.Instance.CurrentSpawnedMonster.Count; i++)
            MixManager.Instance.CurrentSpawnedMonster[i].DoCancleAll();

        isSuccess = tru;
        bool tempSuccess = isSuccess;
        // The stage being entered on a win. For example, CurrentStage 9 gives 10, so the
        // boss-stage branch runs; CurrentStage 49 gives 50 and takes the same branch.
        int targetScore = isSuccess ? DataManager.CurrentStage + 1 : DataManager.CurrentStage;
        playerHeadObj.myTransform.DOKill();

        if (isSuccess) { // Succeed
            if (targetScore % 10 == 0) { // Boss Stage
                yield return new WaitForSeconds(0.5f);
                SoundManager.Instance.ClearBoss();
                // The player head runs off to the right, reappears at the left edge and slides
                // back to 3.5 after a delay, which reads as walking into a new map.
                playerHeadObj.myTransform.DOMoveX(17.625f, fadeInTime)
                          .OnComplete(() => {
                              playerHeadObj.myTransform.position = new Vector2(-5.125f, GameManager.GetCurrentY(playerHeadObj.myTransform, 0.3f));
                              playerHeadObj.myTransform.DOMoveX(3.5f, fadeOutTime * 1.25f).SetDelay(DelayTime * 0.75f);
                          });

                UIManager.Instance.NoticeBox.DoNotice(tempSuccess, fadeInTime, fadeOutTime, DelayTime);

                // The wait lasts until after the run-off tween (fadeInTime) has completed, so the
                // map and stage change happen while the head is off screen.
                yield return new WaitForSeconds(fadeInTime + DelayTime * 0.75f);
                SoundManager.Instance.OnNextStage();
                GetNewMaps();
                GameManager.OnResetFight();
                MixManager.Instance.ReInitAll();
                RealeaseAllHPGages();
                yield return new WaitForSeconds(0.5f);
            } else { // Normal
                yield return new WaitForSeconds(0.5f);

                SoundManager.Instance.OnClearNormalStage();
                // On a normal clear the player head returns to 3.5 and the boss head leaves to the
                // right. The reset then runs at once, without a map change.
                playerHeadObj.myTransform.DOMoveX(3.5f, fadeInTime);
                BossHeadObj.myTransform.DOMoveX(17.625f, 0.5f);
                MixManager.Instance.ReInitAll();
                GameManager.OnResetFight();
                RealeaseAllHPGages();
                yield return new WaitForSeconds(1f);
            }
        } else { // failed
            SoundManager.Instance.OnLosedGame();
            UIManager.Instance.NoticeBox.DoNotice(tempSuccess, fadeInTime, fadeOutTime, DelayTime);

            // After the player head retreats left over fadeInTime, the completion callback resets
            // the monsters and fires OnResetFight. The wait below is 3.5 seconds, so this has run
            // before SpawnBoss.
            playerHeadObj.myTransform.DOMoveX(-5.125f, fadeInTime)
                      .OnComplete(() => {
                          // For AD Show
                          if (!ADManager.MobObjisShowing)
                              ADManager.DoShowRewardMob();
                          playerHeadObj.myTransform.position = new Vector2(-5.125f, GameManager.GetCurrentY(playerHeadObj.myTransform, 0.3f));
                          MixManager.Instance.ReInitAll();
                          playerHeadObj.myTransform.DOMoveX(3.5f, fadeOutTime * 1.25f).SetDelay(DelayTime * 0.75f);
                          GameManager.OnResetFight();
                      });

            yield return new WaitForSeconds(fadeInTime + DelayTime * 0.75f);
            RealeaseAllHPGages();
        }
        // A win passes false, so the new enemies slide in from the right; a loss passes true, so
        // they appear in place.
        SpawnBoss(!isSuccess);
    }

    void DespawnAllBoss() {
        for (int i = 0; i < bossMobList.Count; i++)
            GameManager.SetDespawn(bossMobList[i].myTransform);
    }

    /// <summary>
    /// On victory the player's monsters play their back animation; otherwise the enemies do. The
    /// final argument passed differs between the two.
    /// </summary>
    void DoMoveAllCharacters(bool vic, float aniInTime, float aniOutTime, float delay) {
        if (vic) {
            for (int i = 0; i < MixManager.Instance.CurrentSpawnedMonster.Count; i++)
                MixManager.Instance.CurrentSpawnedMonster[i].DoAnimationBack(aniInTime, delay, aniOutTime, false);
        } else {
            for (int i = 0; i < bossMobList.Count; i++)
                bossMobList[i].DoAnimationBack(aniInTime, delay, aniOutTime, true);
        }
    }

    /// <summary>
    /// Handles GameManager.OnResetFight, using the isSuccess value that DelayReset stored before
    /// firing the event.
    /// </summary>
    void OnResetFight() {
        if (isSuccess) {
            DataManager.CurrentStage++;

            // For example, CurrentStage going from 7 to 8 with MaxStage 6 stores 7, one below the
            // new current stage, and saves it.
            if (DataManager.MaxStage < DataManager.CurrentStage) {
                DataManager.MaxStage = DataManager.CurrentStage - 1;
                DataManager.SaveMaxStage();
            }

            DataManager.SetCoin(true, Instance.CurrentClearReward);
        } else {
            // A loss drops one stage, never below 0, and removes the remaining enemies before the
            // next spawn.
            DataManager.CurrentStage--;
            if (DataManager.CurrentStage < 0) DataManager.CurrentStage = 0;

            for (int i = bossMobList.Count - 1; i >= 0; i--)
                GameManager.SetDespawn(bossMobList[i].myTransform);
        }

        RebirthManager.Instance.SetMainPanelCostText();

        UIManager.Instance.SetStageText();

        CheckAndSetPlayerHPGage();
    }

    void OnJoinedMainScene() {
        StartFight       = false;
    }

    /// <summary>
    /// The first fight resumes at the saved MaxStage.
    /// </summary>
    void OnFightStart() {
        DataManager.CurrentStage = DataManager.MaxStage;
        UIManager.Instance.SetStageText();
        SpawnBoss(false);
        CheckAndSetPlayerHPGage();
    }

    /// <summary>
    /// CurrentStage and its text are set to MaxStage, but SpawnBossOnRebirth builds its wave for
    /// stage index 0.
    /// </summary>
    void StartFightOnRebirth() {
        DataManager.CurrentStage = DataManager.MaxStage;
        UIManager.Instance.SetStageText();
        SpawnBossOnRebirth();
        RealeaseAllHPGages();
    }

    /// <summary>
    /// The player total is rebuilt from each monster's current health instead of subtracting dmg,
    /// and the gauge flashes red.
    /// </summary>
    public void ReceiveDamage(float dmg) {
        CheckAndSetPlayerHPGage();
        DoGageColorDuration(Player_HPGage, Color.red, 0.5f);
    }

    /// <summary>
    /// Sums health and TempMaxHealth over every spawned monster, dead ones included, then redraws
    /// the gauge and head markers.
    /// </summary>
    public void CheckAndSetPlayerHPGage() {
        float sum = 0;
        float maxHp = 0;
        
        for (int i = 0; i < MixManager.Instance.CurrentSpawnedMonster.Count; i++) {
            sum += MixManager.Instance.CurrentSpawnedMonster[i].health;
            maxHp += MixManager.Instance.CurrentSpawnedMonster[i].TempMaxHealth;
        }

        CurrentHP       = sum;
        MaxHP           = maxHp;
        SetHPTextInstance();
        SetHeadsDistance();
    }

    /// <summary>
    /// Both totals add current health, so BossMaxHP equals BossCurrentHP after this call. Called
    /// right after a spawn, it makes the gauge read full, and BossReceiveDamage then lowers the
    /// current value against that fixed maximum.
    /// </summary>
    public void CheckAndSetEnemyHPGage() {
        float sum = 0;
        float maxHp = 0;

        for (int i = 0; i < Instance.bossMobList.Count; i++) {
            sum += Instance.bossMobList[i].health;
            maxHp += Instance.bossMobList[i].health;
        }

        BossCurrentHP   = sum;
        BossMaxHP       = maxHp;
        SetBossHPTextInstance();
        SetHeadsDistance();
    }

    /// <summary>
    /// Refills both gauges to 1 over 0.4 seconds. SetUpdate(true) makes the tweens ignore
    /// Time.timeScale.
    /// </summary>
    public void RealeaseAllHPGages() {
        Player_HPGage.DOKill();
        Enemy_HPGage.DOKill();
        float dur = 0.4f;

        DOTween.To(() => {
            return Player_HPGage.fillAmount;
        }
        , x => Player_HPGage.fillAmount = x, 1, dur)
               .SetUpdate(true)
               .OnStart(() => { isRealeasingGage = true; })
               .OnComplete(() => { 
                    // Once the refill ends, both gauges snap to the real totals of the units now
                    // on the field.
                    isRealeasingGage = false; 
                    CheckAndSetEnemyHPGage();
                    CheckAndSetPlayerHPGage();
               })
               .OnKill(() => { isRealeasingGage = false; });

        DOTween.To(() => {
            return Enemy_HPGage.fillAmount;
        }
        , x => Enemy_HPGage.fillAmount = x, 1, dur)
               .SetUpdate(true);

        // The blue flash lasts 0.2 seconds longer than the refill.
        DoGageColorDuration(Player_HPGage, Color.blue, dur + 0.2f);
        DoGageColorDuration(Enemy_HPGage, Color.blue, dur + 0.2f);
    }

    /// <summary>
    /// The total is clamped at 0, so overkill damage cannot push the ratio negative.
    /// </summary>
    public void BossReceiveDamage(float dmg) {
        BossCurrentHP       -= dmg;
        if (BossCurrentHP < 0) BossCurrentHP = 0;
        SetHeadsDistance();

        // Set Boss Hp Text
        SetBossHPText();
        DoGageColorDuration(Enemy_HPGage, Color.red, 0.5f);
    }

    /// <summary>
    /// Each head gets its side's share of the combined HP. For example, 300 player HP against 100
    /// boss HP gives 0.75 and 0.25.
    /// </summary>
    public void SetHeadsDistance() {
        
        float sum = CurrentHP + BossCurrentHP;
        float r_1 = CurrentHP / sum;
        float r_2 = BossCurrentHP / sum;

        playerHeadObj.SetX(r_1);
        BossHeadObj.SetX(r_2);

    }

    /// <summary>
    /// Killing earlier tweens on the image first stops overlapping flashes. The OnKill callback
    /// puts the colour back to white when the fade is cut short.
    /// </summary>
    public void DoGageColorDuration(Image img, Color col, float durationTime) {
        img.DOKill();
        img.color = col;
        // The image jumps to the flash colour, then fades to white over durationTime.
        img.DOColor(Color.white, durationTime).OnKill(() => { img.color = Color.white; });
    }

    /// <summary>
    /// Sets the fill at once, with no tween.
    /// </summary>
    public void SetHPTextInstance() {
        float ratio = CurrentHP / MaxHP;
        Player_HPGage.fillAmount = ratio;
    }

    void SetBossHPText() {
        Enemy_HPGage.DOKill();
        float ratio = BossCurrentHP / BossMaxHP;
        // With SetSpeedBased the 5.0 is a speed in fill units per second, so dropping from 1 to
        // 0.5 takes 0.1 seconds.
        DOTween.To(() => {
                    return Enemy_HPGage.fillAmount;
                }
                , x => Enemy_HPGage.fillAmount = x, ratio, 5.0f)
               .SetSpeedBased();
    }

    void SetBossHPTextInstance() {
        Enemy_HPGage.DOKill();
        float ratio = BossCurrentHP / BossMaxHP;
        Enemy_HPGage.fillAmount = ratio;
    }

    /// <summary>
    /// The rebirth wave always uses stage index 0. Stage 1 is not a multiple of 5, so it is a
    /// Normal wave with a reward of 100.
    /// </summary>
    public void SpawnBossOnRebirth() {
        int currentStage = 0;
        BossCurrentHP = 0;
        BossMaxHP = 0;
        CurrentClearReward = 100 + ((currentStage / 5) * 50);
        BossHeadObj.myTransform.position = new Vector2(17.625f, BossHeadObj.myTransform.position.y);
        BossHeadObj.myTransform.DOMoveX(9, 2).OnComplete(() => {
            StartFight = true;
            needWating = false;
        });

        StageTypes t = getCurrentStageType(currentStage);
        UIManager.Instance.SetBossText(t.Equals(StageTypes.Boss) || t.Equals(StageTypes.BigBoss));
        DoSpawnBoss(currentStage, t);
        CheckAndSetEnemyHPGage();
    }

    /// <summary>
    /// Boss Spawn function
    /// </summary>
    /// <param name="isFailed">
    /// Failed - True
    /// Win    - False
    /// </param>
    public void SpawnBoss(bool isFailed) {

        int currentStage = DataManager.CurrentStage;
        // For example, stage 12 gives 12 / 5 = 2, so the reward is 100 + 100 = 200.
        CurrentClearReward = 100 + ((currentStage / 5) * 50);

        if (isFailed) {
            // After a loss the head is already at 9, so this tween only holds for 2 seconds before
            // the fight restarts.
            BossHeadObj.myTransform.position = new Vector2(9, BossHeadObj.myTransform.position.y);
            BossHeadObj.myTransform.DOMoveX(9, 2).OnComplete(() => {
                StartFight      = true;
                needWating      = false;
            });
        } else {
            // After a win or on first start, the boss head enters from 17.625 and slides to 9 over
            // 2 seconds.
            BossHeadObj.myTransform.position = new Vector2(17.625f, BossHeadObj.myTransform.position.y);
            BossHeadObj.myTransform.DOMoveX(9, 2).OnComplete(() => {
                StartFight      = true;
                needWating      = false;
            });
        }

        // Totals are cleared before spawning, and CheckAndSetEnemyHPGage then refills them from
        // bossMobList.
        BossCurrentHP = 0;
        BossMaxHP = 0;

        StageTypes type = getCurrentStageType(currentStage);

        UIManager.Instance.SetBossText(type.Equals(StageTypes.Boss) || type.Equals(StageTypes.BigBoss));
        DoSpawnBoss(currentStage, type);
        CheckAndSetEnemyHPGage();
    }

    /// <summary>
    /// BigBoss waves spawn the big boss alone; MiddleBoss and Boss waves add five normal mobs to
    /// their boss.
    /// </summary>
    void DoSpawnBoss(int currentStage, StageTypes currentStageType) {

        switch (currentStageType) {
            case StageTypes.Normal:
                SpawnNormalMob(currentStage);
                break;
            case StageTypes.MiddleBoss:
                SpawnMiddleBoss(currentStage);
                SpawnNormalMob(currentStage);
                break;
            case StageTypes.Boss:
                SpawnBoss(currentStage);
                SpawnNormalMob(currentStage);
                break;
            case StageTypes.BigBoss:
                SpawnBigBoss(currentStage);
                break;
        }
    }

    /// <summary>
    /// Spawns five mobs, each from a random prefab. The prefab's attack type decides which side of
    /// the boss head it is placed on.
    /// </summary>
    void SpawnNormalMob(int currentStage) {
        int dmg = Enums.returnNormalMobDamage(currentStage);
        float hp = Enums.returnNormalMobHp(currentStage);

        for (int i = 0; i < 5; i++) {
            Transform obj_1, obj_2;
            obj_1 = NormalEnemyObjs[UnityEngine.Random.Range(0, NormalEnemyObjs.Length)];
            Boss bossObj = obj_1.GetComponent<Boss>();

            obj_2 = EZ_PoolManager.Spawn(obj_1, returnBossSpawnPos(bossObj.myAttackType), Quaternion.identity);
            Boss boss = obj_2.GetComponent<Boss>();
            boss.InitBoss(dmg, hp);
        }
    }

    /// <summary>
    /// A middle boss has 1.5 times a normal mob's damage and HP at the same stage, rounded to an
    /// int for damage.
    /// </summary>
    void SpawnMiddleBoss(int currentStage) {
        int dmg = Mathf.RoundToInt(Enums.returnNormalMobDamage(currentStage) * 1.5f);
        float hp = Enums.returnNormalMobHp(currentStage) * 1.5f;

        Transform obj_1, obj_2;
        obj_1 = MiddleBossObjs[UnityEngine.Random.Range(0, MiddleBossObjs.Length)];

        Boss bossObj = obj_1.GetComponent<Boss>();

        obj_2 = EZ_PoolManager.Spawn(obj_1, returnBossSpawnPos(bossObj.myAttackType), Quaternion.identity);
        Boss boss = obj_2.GetComponent<Boss>();
        boss.InitBoss(dmg, hp);
    }

    /// <summary>
    /// Uses the same 1.5 multipliers as the middle boss, but picks from BossObjs.
    /// </summary>
    void SpawnBoss(int currentStage) {
        int dmg = Mathf.RoundToInt(Enums.returnNormalMobDamage(currentStage) * 1.5f);
        float hp = Enums.returnNormalMobHp(currentStage) * 1.5f;

        Transform obj_1, obj_2;
        obj_1 = BossObjs[UnityEngine.Random.Range(0, BossObjs.Length)];

        Boss bossObj = obj_1.GetComponent<Boss>();

        obj_2 = EZ_PoolManager.Spawn(obj_1, returnBossSpawnPos(bossObj.myAttackType), Quaternion.identity);
        Boss boss = obj_2.GetComponent<Boss>();
        boss.InitBoss(dmg, hp);
    }

    /// <summary>
    /// A big boss has 10 times a normal mob's damage and HP.
    /// </summary>
    void SpawnBigBoss(int currentStage) {
        int dmg = Mathf.RoundToInt(Enums.returnNormalMobDamage(currentStage) * 10f);
        float hp = Enums.returnNormalMobHp(currentStage) * 10;

        Transform obj_1, obj_2;
        obj_1 = BigBossObjs[UnityEngine.Random.Range(0, BigBossObjs.Length)];

        Boss bossObj = obj_1.GetComponent<Boss>();

        obj_2 = EZ_PoolManager.Spawn(obj_1, returnBossSpawnPos(bossObj.myAttackType), Quaternion.identity);
        Boss boss = obj_2.GetComponent<Boss>();
        boss.InitBoss(dmg, hp);
    }

    /// <summary>
    /// Places a unit near the boss head, using the head's current position.
    /// </summary>
    Vector2 returnBossSpawnPos(AttackType type) {
        Transform t = FightManager.Instance.BossHeadObj.myTransform;
        // The range is doubled, so melee units land 0.4 to 1.6 left of the head and others 0.4 to
        // 1.6 right of it.
        float x_1 = t.position.x + (type.Equals(AttackType.Melee) ? UnityEngine.Random.Range(-0.8f, -0.2f) : UnityEngine.Random.Range( 0.2f, 0.8f)) * 2;
        float y_1 = t.position.y;
        Vector2 p_1 = new Vector2(x_1, y_1);

        // The y value is taken from GameManager.GetMaxY for the chosen point, not from the head's
        // height.
        return new Vector2(p_1.x, GameManager.GetMaxY(p_1));
    }

    /// <summary>
    /// These keep bossMobList free of duplicates; removing an entry that is not present does
    /// nothing.
    /// </summary>
    public void AddOnBossList(Boss boss) {
        if (!bossMobList.Contains(boss))
            bossMobList.Add(boss);
    }

    public void RemoveOnBossList(Boss boss) {
        if (bossMobList.Contains(boss))
            bossMobList.Remove(boss);
    }

    /// <summary>
    /// Returns null for an empty list. A dead random pick is swapped for the first living entry,
    /// but if no entry is alive the dead pick is returned.
    /// </summary>
    public                Boss GetRandomBoss() {
        if (Instance.bossMobList.Count < 1) return null;
        Boss r = null;

        int rr = UnityEngine.Random.Range(0, Instance.bossMobList.Count);
        r = Instance.bossMobList[rr];

        if (!r.isAlive) {
            for (int i = 0; i < Instance.bossMobList.Count; i++) {
                if (Instance.bossMobList[i].isAlive) {
                    r = Instance.bossMobList[i];
                    break;
                }
            }
        }

        return r;
    }
    /// <summary>
    /// Works like GetRandomBoss over the player's spawned monsters, with the same null and all-dead
    /// results.
    /// </summary>
    public Monster GetRandomMonster() {
        if (MixManager.Instance.CurrentSpawnedMonster.Count < 1) return null;
        Monster r = null;

        int rr = UnityEngine.Random.Range(0, MixManager.Instance.CurrentSpawnedMonster.Count);
        r = MixManager.Instance.CurrentSpawnedMonster[rr];

        if (!r.isAlive) {
            for (int i = 0; i < MixManager.Instance.CurrentSpawnedMonster.Count; i++) {
                if (MixManager.Instance.CurrentSpawnedMonster[i].isAlive) {
                    r = MixManager.Instance.CurrentSpawnedMonster[i];
                    break;
                }
            }
        }

        return r;
    }

    float ReturnCenterX() {
        return Enums.CenterPosition.x;
    }

    /// <summary>
    /// Uses the 1-based stage number. For example, index 49 gives 50 (BigBoss), 9 gives 10 (Boss),
    /// 4 gives 5 (MiddleBoss), and 0 gives 1 (Normal).
    /// </summary>
    StageTypes getCurrentStageType(int stageIndex) {
        var i = stageIndex + 1;

        // The multiple-of-50 check must come first, because 50 is also a multiple of 10 and 5.
        if (i % 50 == 0) {
            return StageTypes.BigBoss;
        } else if (i % 10 == 0) {
            return StageTypes.Boss;
        } else if (i % 5 == 0) {
            return StageTypes.MiddleBoss;
        } else {
            return StageTypes.Normal;
        }
    }
}

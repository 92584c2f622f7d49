/*
 * Drives one combat monster. Awake caches its head, animator, stun and missile transforms; the
 * spawn handler registers it with MixManager, raises its type count and drops the head in, and the
 * despawn handler reverses that. Update turns buff timers into flags. FixedUpdate, while a fight
 * runs with bosses present, ticks buffs, poison, stun, the skill cooldown and the attack cooldown.
 * An attack picks a random boss and hits it after DelayHitTime, in melee or by missile. isMinused
 * keeps the type count from being lowered twice.
 */
using System.Collections;

using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

public class Monster : LivingEntity
{

    [Header("***************")]

    [HideInInspector] public int myTypeIndex;

    public int myStarLevel;

    public int MobLevelInColumn;

    public MobType myType;

    public MobSkillType mySkillType;



    private Transform myShadow;

    /// <summary>
    /// True once this monster's type count has been lowered. It is reset on spawn, so
    /// OnTransformingStart and the despawn handler lower it at most once per spawn.
    /// </summary>
    private bool isMinused;



    [Header("about info tap")]
    
    public string myName;  

    public int ResellCost;





    /// <summary>
    /// Counts down to the next poison damage. Starting at 0 makes the first damage land on the
    /// first poisoned fixed step.
    /// </summary>
    private float CurrentPoisonTick;

    /// <summary>
    /// Seconds between poison damage ticks.
    /// </summary>
    private float PoisonTickMax = 0.1f;



    private void Awake()

    {

        myTransform = transform;

        InitOnAwake();

    }



    #region -=-=-=-=-=-=-= Functions Called On Awake -=-=-=-=-=-=-=



    void InitOnAwake()

    {

        

        myTypeIndex = GetMyTypeIndex();
        RaceIndex = GetMyRaceIndex();





        // Flying monsters keep their head under a FlyingMobDefault child, so the lookup path
        // differs.
        if (myMoveType.Equals(MoveType.FLYING))
            myLocalHeadTransform = myTransform.Find("FlyingMobDefault").Find("LocalHead"); // 비행임
        
        else
            myLocalHeadTransform = myTransform.Find("LocalHead");



        myAni = myLocalHeadTransform.GetComponent<Animator>();



        if (SturnObject == null)

            SturnObject = myTransform.Find("Sturn_Object");



        if (myAttackType.Equals(AttackType.Missile) && ShootPos == null)
            ShootPos = myTransform.Find("ShootPos");



        // A negative cooldown falls back to 10 s. Otherwise each instance is jittered by up to
        // ±0.2 s (5 becomes a value in 4.8–5.2), which spreads identical monsters' skills across
        // different steps.
        if (SkillCoolTimeMax < 0)

            SkillCoolTimeMax = 10f;


        else
            SkillCoolTimeMax += Random.Range(-0.2f, 0.2f);


            

    }



    #endregion



    #region -=-=-=-=-=-=-= Functions Called OnSpawned =-=-=-=-=-=-=



    void OnSpawned()

    {

        Init(false); // 몹 공통 Init
        SoundManager.Instance.OnMobSpawned();



        MixManager.Instance.AddOnMobList(this);
        
        SturnObject.gameObject.SetActive(false);
                
        MixManager.Instance.AddMobCount(myTypeIndex, true);

        // Parented under the player head object, so the x recorded next is measured after
        // reparenting.
        myTransform.SetParent(FightManager.Instance.playerHeadObj.myTransform);
        
        isMinused = false;
        isAlive = true;


        myDefaultX = myTransform.position.x;



        if (!myMoveType.Equals(MoveType.FLYING))
        {

            // Ground monsters' heads start 1.5 units up and bounce down to 0 in 0.5 s.
            // SetUpdate(true) lets this tween run even when timeScale is 0.
            myLocalHeadTransform.localEulerAngles = Vector3.zero;



            myLocalHeadTransform.localPosition = Vector2.up * 1.5f;
            myLocalHeadTransform.DOLocalMoveY(0, 0.5f).SetEase(Ease.OutBounce).SetUpdate(true);
        }

        ParticleManager.Instance.SpawnSmokeParticle(myLocalHeadTransform.position);



        DoScaling();

        // Random local y in [-1.25, 1.25].
        myTransform.localPosition = new Vector2(myTransform.localPosition.x, 1.25f * Random.Range(-1f, 1f));

        SettingRandomMove();


        SetOnSpawned();

        FightManager.Instance.CheckAndSetPlayerHPGage();

   }




    #endregion



    #region -=-=-=-=-=-=-= Functions Called OnDespawned =-=-=-=-=-=-=



    void OnDespawned()

    {

        // Moves back under the pooling parent, clears the target and kills tweens, so a reused
        // instance carries no old target or tween.
        myTransform.SetParent(FightManager.Instance.PoolingManager);


        targetMob = null;


        // Resets the attack timer to a full cycle, so the first attack after respawn waits a whole
        // interval.
        currentHitCoolTime = CurrentAttackSpeed;



        myTransform.DOKill(false);



        MixManager.Instance.RemoveOnMobList(this);
        

        


        // Skipped when OnTransformingStart has already lowered the count.
        if (!isMinused)

        {

            isMinused = true;

            MixManager.Instance.AddMobCount(myTypeIndex, false);

        }

        

    }



    #endregion





    #region -=-=-=-=-= Functions Called On Updating =-=-=-=-=-



    private void Update()

    {

        if (!isAlive)

            return;

        

        DoRandomMove();



        // Flags are derived from the timers here and used in FixedUpdate. A timer at 0.1 or below
        // counts as expired, and the next fixed step zeroes it.
        BuffSpd_Enable = (currentBuffSpdTime > 0.1f);

        BuffAtk_Enable = (currentBuffAtkTime > 0.1f);

        NoLimit_Enable = (currentNoLimitTime > 0.1f);

        DoScaling();

        

        CheckAnimationState();



    }



   

    private void FixedUpdate()

    {

        // No combat logic runs while dead, outside a fight, or with no bosses.
        if (!isAlive || !FightManager.Instance.StartFight || FightManager.Instance.bossMobList.Count < 1)

            return;





        CheckBuffSpd();

        CheckBuffAtk();

        CheckNoLimit();
        CheckPoison();

        // While stunned nothing below runs, so the skill and attack cooldowns are frozen; buffs
        // and poison still tick.
        if (CheckSturn())

            return;




        // A running attack or skill pauses both cooldowns.
        if (state_usingSkill || state_Attacking)

            return;



        CheckSkill();



        // A speed buff drains the cooldown twice as fast, so CurrentAttackSpeed 1.0 gives a hit
        // about every 0.5 s.
        if (currentHitCoolTime > 0f)

            currentHitCoolTime -= Time.fixedDeltaTime * (BuffSpd_Enable ? 2f : 1f);

        else

        {

            currentHitCoolTime = CurrentAttackSpeed;


            Hit();

        }

    }



    #endregion

    void CheckBuffSpd()
    {
        if (BuffSpd_Enable)
            currentBuffSpdTime -= Time.fixedDeltaTime;
        else
            currentBuffSpdTime = 0f;
    }


    void CheckBuffAtk()
    {
        if (BuffAtk_Enable)
            currentBuffAtkTime -= Time.fixedDeltaTime;
        else
            currentBuffAtkTime = 0f;

    }

    /// <summary>
    /// When expired, SetNoLimit(false) is called on every fixed step.
    /// </summary>
    void CheckNoLimit()
    {
        if (NoLimit_Enable)
            currentNoLimitTime -= Time.fixedDeltaTime;
        else
        {
            currentNoLimitTime = 0f;
            NoLimit_Enable = false;
            SetNoLimit(false);
        }

    }

    /// <summary>
    /// While poisoned, deals ReceivedPoisonDamage about every PoisonTickMax seconds with a null
    /// attacker. Once poison is off, all poison state resets.
    /// </summary>
    void CheckPoison()
    {

        if (Poison_Enable)
        {
            currentPoisonTime -= Time.fixedDeltaTime;

            if (CurrentPoisonTick > 0f)
            {
                CurrentPoisonTick -= Time.fixedDeltaTime;
                
            }
            else
            {
                TakeDamage(null, ReceivedPoisonDamage, 2);
                CurrentPoisonTick = PoisonTickMax;
            }



        }
        else
        {
            CurrentPoisonTick = 0;
            currentPoisonTime = 0f;
            Poison_Enable = false;
        }




    }
    

    
    #region -=-=-=-=-=-=-= 기절 

    bool CheckSturn() // 기절가능하면 무조건 최우선이니까 true로 반환, 아님 false
    {

         CheckSturnObject();



        if (Sturn_Enable)

        {

            currentSturnTime -= Time.fixedDeltaTime;

            return true;
        }

        else

        {
            currentSturnTime = 0f;
            Sturn_Enable = false;

            return false;
        }

    }

    #endregion



    #region -=-=-=-=-=-=-= 공격

    /// <summary>
    /// Picks a random boss for each attack. With none, it cancels the animation and skips this
    /// attack, and the cooldown has already been reset.
    /// </summary>
    void Hit()
    {
        targetMob = FightManager.Instance.GetRandomBoss();

        if (targetMob == null)
        {
            CheckAndCancleAnimation();
            return;
        }


        // For example, CurrentDamage 10 with an attack buff gives 20; with passive E, every fifth
        // hit doubles again to 40.
        float damage = BuffAtk_Enable ? CurrentDamage * 2f : CurrentDamage;

        if (myPassiveType.Equals(PassiveType.E))
        {
            SkillTempCount++;

            if (SkillTempCount >= 5)
            {
                damage *= 2f;
                SkillTempCount = 0;
            }
        }
        else if (myPassiveType.Equals(PassiveType.F))
        {
            SkillTempCount++;

            if (SkillTempCount >= 10)
                CurrentDamage = CurrentDamage * 1.1f;
        }


        bool isMelee = myAttackType.Equals(AttackType.Melee);

        // Started by name so that DoCancleAll can stop it by name.
        StartCoroutine(isMelee ? "DelayHit" : "DelayShootMissile", damage);
    }


    /// <summary>
    /// Plays the attack animation and effect at once. Damage lands only after DelayHitTime, and
    /// only if the target is still alive and the fight still running.
    /// </summary>
    IEnumerator DelayHit(float dmg)
    {
        PlayAnimation(0);
        ParticleManager.Instance.SpawnMeleeHitParticle(myType, myLocalHeadTransform.position);

        yield return new WaitForSeconds(DelayHitTime);

        if (!targetMob.isAlive || !FightManager.Instance.StartFight)
        {
            CheckAndCancleAnimation();
            yield break;
        }

        SoundManager.Instance.OnMeleeHit();
        targetMob.TakeDamage(this, dmg, 0);
    }


    /// <summary>
    /// Same delay and checks as the melee hit; here the missile carries the damage.
    /// </summary>
    IEnumerator DelayShootMissile(float dmg)
    {
        PlayAnimation(0);

        yield return new WaitForSeconds(DelayHitTime);

        if (!targetMob.isAlive || !FightManager.Instance.StartFight)
        {
            CheckAndCancleAnimation();
            yield break;
        }

        MissileManager.Instance.SpawnMissile(this, myType, dmg);
    }

    #endregion





    #region -=-=-=-=-=-=-= 스킬 쿨타임 계산

    /// <summary>
    /// Counts the skill cooldown down; when it reaches 0 the skill fires and the cooldown restarts
    /// from SkillCoolTimeMax.
    /// </summary>
    void CheckSkill()

    {

        if (mySkillType.Equals(MobSkillType.NONE))

           return;

        

        if (currentSkillCoolTime > 0f)
        {
            currentSkillCoolTime -= Time.fixedDeltaTime;
        }

            

        else

        {

            DoSkill();

            currentSkillCoolTime = SkillCoolTimeMax; 

        }

    }



    /// <summary>
    /// Plays animation 1, then calls the SkillManager method named after the skill letter. A value
    /// without a case only plays the animation.
    /// </summary>
    void DoSkill()
    {
        PlayAnimation(1);


        switch (mySkillType)

        {

            case MobSkillType.A:

                SkillManager.Instance.DO_A(this);
                break;


            case MobSkillType.B:

                SkillManager.Instance.DO_B(this);
                break;



            case MobSkillType.C:

                SkillManager.Instance.DO_C(this);
                break;



            case MobSkillType.D:

                SkillManager.Instance.DO_D(this);
                break;



            case MobSkillType.E:

                SkillManager.Instance.DO_E(this);
                break;



            case MobSkillType.F:

                SkillManager.Instance.DO_F(this);
                break;

            case MobSkillType.G:

                SkillManager.Instance.DO_G(this);
                break;

            case MobSkillType.H:

                SkillManager.Instance.DO_H(this);
                break;

            case MobSkillType.I:

                SkillManager.Instance.DO_I(this);
                break;

            case MobSkillType.J:

                SkillManager.Instance.DO_J(this);
                break;

            case MobSkillType.K:

                SkillManager.Instance.DO_K(this);
                break;

            case MobSkillType.L:

                SkillManager.Instance.DO_L(this);
                break;

            case MobSkillType.M:

                SkillManager.Instance.DO_M(this);
                break;

            case MobSkillType.N:

                SkillManager.Instance.DO_N(this);
                break;

            case MobSkillType.O:

                SkillManager.Instance.DO_O(this);
                break;

            case MobSkillType.P:

                SkillManager.Instance.DO_P(this);
                break;

            case MobSkillType.Q:

                SkillManager.Instance.DO_Q(this);
                break;

            case MobSkillType.R:

                SkillManager.Instance.DO_R(this);
                break;

            case MobSkillType.S:

                SkillManager.Instance.DO_S(this);
                break;

            case MobSkillType.T:

                SkillManager.Instance.DO_T(this);
                break;

            case MobSkillType.U:

                SkillManager.Instance.DO_U(this);
                break;



            case MobSkillType.V:
                SkillManager.Instance.DO_V(this);
                break;

            case MobSkillType.W:
                SkillManager.Instance.DO_W(this);
                break;

            case MobSkillType.X:
                SkillManager.Instance.DO_X(this);
                break;
            

            case MobSkillType.Y:
                SkillManager.Instance.DO_Y(this);
                break;
            
            case MobSkillType.Z:
                SkillManager.Instance.DO_Z(this);
                break;

            case MobSkillType.ZZ:
                SkillManager.Instance.DO_ZZ(this);
                break;

            case MobSkillType.ZZZ:
                SkillManager.Instance.DO_ZZZ(this);
                break;



        }




    }





    

    #endregion





    #region -=-=-=- 몹 레벨 변경을 위함 = 변환 또는 합체

    /// <summary>
    /// Lowers the type count ahead of a level change and marks it done, so the later despawn does
    /// not lower it again.
    /// </summary>
    public void OnTransformingStart()

    {

        isMinused = true;

        MixManager.Instance.AddMobCount(myTypeIndex, false);

    }

    #endregion





    #region -=-=-=-= 프로퍼티

    /// <summary>
    /// These enum values serve as array indexes for the info panel and MixManager.
    /// </summary>
    public int GetMyRaceIndex()

    {

        return (int)myRace;

    }



    public int GetMyTypeIndex()

    {

        return (int)myType;

    }



    #endregion



    /// <summary>
    /// Stops pending delayed hits and shots before their damage lands, then cancels the animation.
    /// </summary>
    public void DoCancleAll()
    {
        StopCoroutine("DelayHit");
        StopCoroutine("DelayShootMissile");

        CheckAndCancleAnimation();

    }


}

using DG.Tweening;

using UnityEngine;

/// <summary>
/// Base of Monster and Boss: stats, health, timed states (buffs, poison, stun, no-limit) and the
/// shared look (animation states, scaling, wandering). Declares no Unity message; Monster and Boss
/// run their own.
/// </summary>
public class LivingEntity : MonoBehaviour, IDamageable
{
    [Header("Stats")]
    public int startDamage;
    public float startHealth;
    /// <summary>Hits per second; the seconds between hits are 1 / AttackSpeed.</summary>
    public float AttackSpeed = 1f;
    public float DelayHitTime;
    public float SkillCoolTimeMax;
    public float SkillContinuesTime;

    [Header("Types")]
    public MonsterRace myRace;
    public MoveType myMoveType;
    public AttackType myAttackType;
    public PassiveType myPassiveType;
    public SubPassiveType mySubPassiveType;

    [Header("Children")]
    public Transform SturnObject;
    public Transform ShootPos;
    public Transform HitStandard;

    [HideInInspector] public Transform myTransform;
    [HideInInspector] public Transform myLocalHeadTransform;
    [HideInInspector] public Animator myAni;
    [HideInInspector] public int RaceIndex;
    [HideInInspector] public int SkillTempCount;
    [HideInInspector] public float health;
    [HideInInspector] public float TempMaxHealth;
    [HideInInspector] public float CurrentDamage;
    [HideInInspector] public float CurrentAttackSpeed;
    [HideInInspector] public float currentSkillCoolTime;
    [HideInInspector] public float currentHitCoolTime;
    [HideInInspector] public float myDefaultX;
    [HideInInspector] public float currentBuffSpdTime;
    [HideInInspector] public float currentBuffAtkTime;
    [HideInInspector] public float currentNoLimitTime;
    [HideInInspector] public float currentPoisonTime;
    [HideInInspector] public float currentSturnTime;
    [HideInInspector] public float ReceivedPoisonDamage;
    [HideInInspector] public bool isAlive;
    [HideInInspector] public bool state_Attacking;
    [HideInInspector] public bool state_usingSkill;
    [HideInInspector] public bool BuffSpd_Enable;
    [HideInInspector] public bool BuffAtk_Enable;
    [HideInInspector] public bool NoLimit_Enable;
    [HideInInspector] public bool Poison_Enable;
    [HideInInspector] public bool Sturn_Enable;
    [HideInInspector] public LivingEntity targetMob;

    float aniEndTime;
    float defaultLocalX;
    float randomTargetX;

    /// <summary>
    /// Makes the unit whole and alive. Race upgrades raise a monster's damage and health; bosses get
    /// no bonus.
    /// </summary>
    public void Init(bool isReinit)
    {
        SetRaceBonus();
        health = TempMaxHealth;
        isAlive = true;

        currentBuffSpdTime = currentBuffAtkTime = currentNoLimitTime = currentPoisonTime = currentSturnTime = 0f;
        BuffSpd_Enable = BuffAtk_Enable = NoLimit_Enable = Poison_Enable = Sturn_Enable = false;
        SkillTempCount = 0;
        SetNoLimit(false);
        CheckAndCancleAnimation();
        CheckSturnObject();

        // TakeDamage hid the head at death.
        myLocalHeadTransform.gameObject.SetActive(true);
    }

    /// <summary>
    /// Damage and max health from the start stats and the race's upgrade bonus; bosses get none.
    /// </summary>
    public void SetRaceBonus()
    {
        bool isBoss = this is Boss;
        CurrentDamage = startDamage * (1f + (isBoss ? 0f : Enums.RACE_UPGRADE_DAMAGEBONUS[RaceIndex]));
        TempMaxHealth = startHealth * (1f + (isBoss ? 0f : Enums.RACE_UPGRADE_HPBONUS[RaceIndex]));
    }

    /// <summary>
    /// hittedMob is null for poison. The damage reported to FightManager is capped by the health left.
    /// </summary>
    public void TakeDamage(LivingEntity hittedMob, float damage, int type)
    {
        if (!isAlive)
            return;

        float dealt = Mathf.Min(damage, health);
        health -= dealt;

        if (this is Boss)
            FightManager.Instance.BossReceiveDamage(dealt);
        else
            FightManager.Instance.ReceiveDamage(dealt);

        if (health > 0f)
            return;

        isAlive = false;
        StopAllCoroutines();
        CheckAndCancleAnimation();
        myLocalHeadTransform.gameObject.SetActive(false);
        SturnObject.gameObject.SetActive(false);
        OnDead();
    }

    /// <summary>
    /// A dead monster stays in MixManager's list until ReInitAll. Boss overrides this to despawn itself.
    /// </summary>
    protected virtual void OnDead()
    {
    }

    /// <summary>
    /// The health a boss actually gains is handed to FightManager, so the enemy gauge rises with it.
    /// </summary>
    public void GetHeal(float amount)
    {
        if (!isAlive)
            return;

        float healed = Mathf.Min(amount, TempMaxHealth - health);
        health += healed;

        if (this is Boss)
            FightManager.Instance.BossReceiveDamage(-healed);
    }

    public void GetPoison(float time, float damage)
    {
        Poison_Enable = true;
        currentPoisonTime = time;
        ReceivedPoisonDamage = damage;
    }

    /// <summary>
    /// No-limit drops the wait between hits to 0, so hits follow each other back to back.
    /// </summary>
    public void SetNoLimit(bool tru)
    {
        CurrentAttackSpeed = tru ? 0f : 1f / AttackSpeed;
    }

    #region -=-=-=-=-=-=-= Animation

    /// <summary>
    /// 0 plays "Attack" for 0.3 s, 1 plays "Skill" for 0.5 s; the state flag holds for that time.
    /// </summary>
    public void PlayAnimation(int index)
    {
        bool isSkill = index == 1;
        state_Attacking = !isSkill;
        state_usingSkill = isSkill;
        aniEndTime = Time.time + (isSkill ? 0.5f : 0.3f);
        myAni.Play(isSkill ? "Skill" : "Attack");
    }

    public void CheckAnimationState()
    {
        if (Time.time >= aniEndTime)
            CheckAndCancleAnimation();
    }

    public void CheckAndCancleAnimation()
    {
        state_Attacking = false;
        state_usingSkill = false;
    }

    /// <summary>
    /// The stun lasts while its time is left, so the flag follows the timer here.
    /// </summary>
    public void CheckSturnObject()
    {
        Sturn_Enable = currentSturnTime > 0f;
        SturnObject.gameObject.SetActive(Sturn_Enable);
    }

    #endregion

    #region -=-=-=-=-=-=-= Movement

    /// <summary>
    /// Lower in the lane is nearer and bigger: scale 1 at the lane's min Y, 0.85 at its max Y.
    /// </summary>
    public void DoScaling()
    {
        Vector2 p = myTransform.position;
        float t = Mathf.InverseLerp(GameManager.GetMinY(p), GameManager.GetMaxY(p), p.y);
        myTransform.localScale = Vector3.one * Mathf.Lerp(1f, 0.85f, t);
    }

    /// <summary>
    /// Keeps the local x the unit had at spawn (under its head), the centre of its wandering.
    /// </summary>
    public void SettingRandomMove()
    {
        defaultLocalX = myTransform.localPosition.x;
        randomTargetX = defaultLocalX + Random.Range(-0.3f, 0.3f);
    }

    /// <summary>
    /// Wanders slowly within ±0.3 of the spawn x, in local coordinates so it moves with its head.
    /// </summary>
    public void DoRandomMove()
    {
        Vector3 p = myTransform.localPosition;
        p.x = Mathf.MoveTowards(p.x, randomTargetX, 0.2f * Time.deltaTime);
        myTransform.localPosition = p;

        if (p.x == randomTargetX)
            randomTargetX = defaultLocalX + Random.Range(-0.3f, 0.3f);
    }

    /// <summary>
    /// Steps back (left for monsters, right for bosses) over aniIn, waits, and comes back over aniOut.
    /// </summary>
    public void DoAnimationBack(float aniIn, float delay, float aniOut, bool isBoss)
    {
        float x = myTransform.localPosition.x;

        myTransform.DOLocalMoveX(x + (isBoss ? 1f : -1f), aniIn).OnComplete(() =>
        {
            myTransform.DOLocalMoveX(x, aniOut).SetDelay(delay);
        });
    }

    #endregion

    /// <summary>
    /// Clears the per-life timers: a full wait before the first hit, the skill ready at once.
    /// </summary>
    public void SetOnSpawned()
    {
        currentHitCoolTime = CurrentAttackSpeed;
        currentSkillCoolTime = 0f;
    }
}

/*
 * Runs one enemy in a fight. InitBoss sets the stage's damage and health before Init, OnSpawned
 * enters it in FightManager's boss list under the enemy head, and OnDespawned undoes both. Update
 * moves, scales and animates it while it lives. FixedUpdate fights: it counts down the buff, stun
 * and poison timers, then the skill cooldown and the hit cooldown, only while the fight is on and
 * a living monster was picked. On death it stays listed and despawns a second later.
 */
using System.Collections;

using DG.Tweening;

using UnityEngine;

/// <summary>
/// Enemy-side unit (normal enemies and bosses alike). While the fight is on it hits a random monster
/// every CurrentAttackSpeed seconds and casts its BossSkillType on its cooldown.
/// </summary>
public class Boss : LivingEntity
{
    [Header("***************")]
    public BossSkillType mySkillType;

    /// <summary>
    /// Time left until the next poison tick; 0 means the next poisoned step ticks at once.
    /// </summary>
    float poisonTick;

    void Awake()
    {
        myTransform = transform;
        myLocalHeadTransform = myTransform.Find("LocalHead");
        myAni = myLocalHeadTransform.GetComponent<Animator>();
    }

    /// <summary>
    /// The stats are set before Init(false), which builds the current values from them.
    /// </summary>
    public void InitBoss(int damage, float hp)
    {
        startDamage = damage;
        startHealth = hp;
        Init(false);
        SetOnSpawned();
    }

    void OnSpawned()
    {
        FightManager.Instance.AddOnBossList(this);
        // The true flag keeps the enemy's world position as it moves under the head.
        myTransform.SetParent(FightManager.Instance.BossHeadObj.myTransform, true);
        DoScaling();
        SettingRandomMove();
    }

    void OnDespawned()
    {
        FightManager.Instance.RemoveOnBossList(this);
        myTransform.SetParent(FightManager.Instance.PoolingManager);
        myTransform.DOKill(false);
    }

    void Update()
    {
        if (!isAlive)
            return;

        DoRandomMove();
        DoScaling();
        CheckAnimationState();
    }

    void FixedUpdate()
    {
        // A monster is picked anew on every fixed step, so successive hits and skills can land on
        // different units.
        Monster mob = FightManager.Instance.GetRandomMonster();

        // GetRandomMonster returns a living monster if there is one.
        if (!isAlive || !FightManager.Instance.StartFight || mob == null || !mob.isAlive)
            return;

        float dt = Time.fixedDeltaTime;

        currentBuffAtkTime -= dt;
        BuffAtk_Enable = currentBuffAtkTime > 0f;

        currentSturnTime -= dt;
        CheckSturnObject();

        // Like Monster's: the first tick lands at once, then one every 0.1 s.
        currentPoisonTime -= dt;
        Poison_Enable = currentPoisonTime > 0f;
        if (!Poison_Enable)
            poisonTick = 0f;
        else if ((poisonTick -= dt) <= 0f)
        {
            // Worked example: a newly poisoned boss has poisonTick 0 and takes a tick on that
            // step. After that it takes one every 0.1 s until currentPoisonTime runs out, which
            // resets poisonTick to 0.
            poisonTick = 0.1f;
            TakeDamage(null, ReceivedPoisonDamage, 2);
        }

        // A stun, a hit in progress or a skill in use stops both the skill and the hit countdowns.
        if (!isAlive || Sturn_Enable || state_Attacking || state_usingSkill)
            return;

        // The skill cooldown only counts down inside this condition, and NONE stops it before the
        // decrement.
        if (!mySkillType.Equals(BossSkillType.NONE) && (currentSkillCoolTime -= dt) <= 0f)
        {
            currentSkillCoolTime = SkillCoolTimeMax;
            DoSkill(mob);
        }

        if (currentHitCoolTime > 0f)
            currentHitCoolTime -= dt;
        else
        {
            // The hit cooldown restarts from CurrentAttackSpeed, so the attack speed is the number
            // of seconds between hits.
            currentHitCoolTime = CurrentAttackSpeed;
            StartCoroutine(DelayHit(mob, BuffAtk_Enable ? CurrentDamage * 2f : CurrentDamage));
        }
    }

    IEnumerator DelayHit(LivingEntity target, float dmg)
    {
        PlayAnimation(0);

        yield return new WaitForSeconds(DelayHitTime);

        // The target can die, or the fight can end, during the wind-up delay; the animation is
        // then cancelled and nothing lands.
        if (!target.isAlive || !FightManager.Instance.StartFight)
        {
            CheckAndCancleAnimation();
            yield break;
        }

        SoundManager.Instance.OnMeleeHit();
        ParticleManager.Instance.SpawnHitParticle(target.HitStandard.position, 0);
        target.TakeDamage(this, dmg, 0);
    }

    void DoSkill(Monster mob)
    {
        PlayAnimation(1);

        switch (mySkillType)
        {
            case BossSkillType.ATTACKALL:
                SkillManager.Instance.Spawn<Boss_Skill_Atkall>(SkillManager.Instance.Boss_Atkall, this).DoAnimation(this);
                break;

            case BossSkillType.ATTACKTHREE:
                // Three single-target effects are spawned, each with this boss as caster.
                for (int i = 0; i < 3; i++)
                    SkillManager.Instance.Spawn<Boss_Skill_AttackOne>(SkillManager.Instance.Boss_AttackOne, this).DoAnimation(this);
                break;

            case BossSkillType.HEAL:
                // Heals each entry of bossMobList by this boss's damage, this boss included.
                for (int i = 0; i < FightManager.Instance.bossMobList.Count; i++)
                    FightManager.Instance.bossMobList[i].GetHeal(CurrentDamage);
                break;

            case BossSkillType.STURN:
                // Only the monster picked on this step is stunned.
                mob.Sturn_Enable = true;
                mob.currentSturnTime = SkillContinuesTime;
                break;

            // The attack buff doubles this boss's hits while it lasts.
            case BossSkillType.AGGRO:
                currentBuffAtkTime = SkillContinuesTime;
                break;
        }
    }

    /// <summary>
    /// Stays in bossMobList (skills read it again after TakeDamage) and despawns itself 1 s later.
    /// </summary>
    protected override void OnDead()
    {
        StartCoroutine(DelayDespawn());
    }

    IEnumerator DelayDespawn()
    {
        yield return new WaitForSeconds(1f);
        // After the one-second wait the object is handed back to GameManager.
        GameManager.SetDespawn(myTransform);
    }
}

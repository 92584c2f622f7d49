using System.Collections.Generic;

using DG.Tweening;
using EZ_Pooling;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Casts the units' skills: DO_A to DO_T spawn a skill effect at the caster, DO_U to DO_ZZZ set
/// timed states (buffs, no-limit, stun, poison) or heal for the caster's SkillContinuesTime.
/// </summary>
public class SkillManager : MonoBehaviour
{
    public static SkillManager Instance;

    [Header("Skill effect prefabs")]
    public Transform R_6, R_8, R_9, R_10, Y_7, Y_9, Y_10, G_6, G_7, G_9, G_10, BROWN_9, BROWN_10, P_8, P_9, P_10, B_6, B_8, B_9, B_10;

    [Header("Boss skill prefabs")]
    public Transform Boss_Atkall, Boss_AttackOne;

    public Image SkillFlash;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Spawns a skill effect from the pool at the caster's position.
    /// </summary>
    public T Spawn<T>(Transform prefab, LivingEntity caster) where T : Component
    {
        return EZ_PoolManager.Spawn(prefab, caster.myTransform.position, Quaternion.identity).GetComponent<T>();
    }

    public void DO_A(LivingEntity caster) { Spawn<Skill_R_6>(R_6, caster).DoAnimation(caster); }
    public void DO_B(LivingEntity caster) { Spawn<Skill_R_8>(R_8, caster).DoAnimation(caster); }
    public void DO_C(LivingEntity caster) { Spawn<Skill_R_9>(R_9, caster).DoAnimation(caster); }
    public void DO_D(LivingEntity caster) { Spawn<Skill_R_10>(R_10, caster).DoAnimation(caster); }
    public void DO_E(LivingEntity caster) { Spawn<Skill_Y_7>(Y_7, caster).DoAnimation(caster); }
    public void DO_F(LivingEntity caster) { Spawn<Skill_Y_9>(Y_9, caster).DoAnimation(caster); }
    public void DO_G(LivingEntity caster) { Spawn<Skill_Y_10>(Y_10, caster).DoAnimation(caster); }
    public void DO_H(LivingEntity caster) { Spawn<Skill_G_6>(G_6, caster).DoAnimation(caster); }
    public void DO_I(LivingEntity caster) { Spawn<Skill_G_7>(G_7, caster).DoAnimation(caster); }
    public void DO_J(LivingEntity caster) { Spawn<Skill_G_9>(G_9, caster).DoAnimation(caster); }
    public void DO_K(LivingEntity caster) { Spawn<Skill_G_10>(G_10, caster).DoAnimation(caster); }
    public void DO_L(LivingEntity caster) { Spawn<Skill_BROWN_9>(BROWN_9, caster).DoAnimation(caster); }
    public void DO_M(LivingEntity caster) { Spawn<Skill_BROWN_10>(BROWN_10, caster).DoAnimation(caster); }
    public void DO_N(LivingEntity caster) { Spawn<Skill_P_8>(P_8, caster).DoAnimation(caster); }
    public void DO_O(LivingEntity caster) { Spawn<Skill_P_9>(P_9, caster).DoAnimation(caster); }
    public void DO_P(LivingEntity caster) { Spawn<Skill_P_10>(P_10, caster).DoAnimation(caster); }
    public void DO_Q(LivingEntity caster) { Spawn<Skill_B_6>(B_6, caster).DoAnimation(caster); }
    public void DO_R(LivingEntity caster) { Spawn<Skill_B_8>(B_8, caster).DoAnimation(caster); }
    public void DO_S(LivingEntity caster) { Spawn<Skill_B_9>(B_9, caster).DoAnimation(caster); }
    public void DO_T(LivingEntity caster) { Spawn<Skill_B_10>(B_10, caster).DoAnimation(caster); }

    // The *_Enable flags are set with the times: Monster's FixedUpdate clears a time whose flag
    // is still off, and its Update sets the flags only once a frame.

    /// <summary>Attack buff on every living monster.</summary>
    public void DO_U(LivingEntity caster)
    {
        ForLiving(MixManager.Instance.CurrentSpawnedMonster, m => SetBuffAtk(m, caster.SkillContinuesTime));
    }

    /// <summary>Speed buff on every living monster.</summary>
    public void DO_V(LivingEntity caster)
    {
        ForLiving(MixManager.Instance.CurrentSpawnedMonster, m => SetBuffSpd(m, caster.SkillContinuesTime));
    }

    /// <summary>No-limit on the caster.</summary>
    public void DO_W(LivingEntity caster)
    {
        caster.currentNoLimitTime = caster.SkillContinuesTime;
        caster.NoLimit_Enable = true;
        caster.SetNoLimit(true);
    }

    /// <summary>Heals every living monster by the caster's damage.</summary>
    public void DO_X(LivingEntity caster)
    {
        ForLiving(MixManager.Instance.CurrentSpawnedMonster, m => m.GetHeal(caster.CurrentDamage));
    }

    /// <summary>Stuns every living boss.</summary>
    public void DO_Y(LivingEntity caster)
    {
        ForLiving(FightManager.Instance.bossMobList, b =>
        {
            b.Sturn_Enable = true;
            b.currentSturnTime = caster.SkillContinuesTime;
        });
    }

    /// <summary>Attack buff on the caster.</summary>
    public void DO_Z(LivingEntity caster)
    {
        SetBuffAtk(caster, caster.SkillContinuesTime);
    }

    /// <summary>Speed buff on the caster.</summary>
    public void DO_ZZ(LivingEntity caster)
    {
        SetBuffSpd(caster, caster.SkillContinuesTime);
    }

    /// <summary>Poisons every living boss with the caster's damage.</summary>
    public void DO_ZZZ(LivingEntity caster)
    {
        ForLiving(FightManager.Instance.bossMobList, b => b.GetPoison(caster.SkillContinuesTime, caster.CurrentDamage));
    }

    void SetBuffAtk(LivingEntity mob, float time)
    {
        mob.currentBuffAtkTime = time;
        mob.BuffAtk_Enable = true;
    }

    void SetBuffSpd(LivingEntity mob, float time)
    {
        mob.currentBuffSpdTime = time;
        mob.BuffSpd_Enable = true;
    }

    void ForLiving<T>(List<T> list, UnityAction<T> action) where T : LivingEntity
    {
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i].isAlive)
                action(list[i]);
        }
    }

    /// <summary>
    /// Flashes the screen and fades the flash out by itself.
    /// </summary>
    public void SetSkillFlash(bool tru)
    {
        SkillFlash.DOKill();
        SkillFlash.gameObject.SetActive(true);

        Color c = SkillFlash.color;
        c.a = 1f;
        SkillFlash.color = c;
        SkillFlash.DOFade(0f, 0.3f).OnComplete(() => SkillFlash.gameObject.SetActive(false));
    }
}

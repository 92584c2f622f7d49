/*
 * Single-target boss shot: after a 0.5 s delay it picks a random player monster, flies from the
 * caster's ShootPos to that monster's HitStandard and deals one hit on arrival. myTransform is
 * inherited from ISkill and set up by base.Init in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Boss_Skill_AttackOne : ISkill
{
    Vector3 startPos;
    Vector3 endPos;
    /// <summary>
    /// Speed in units per second, because the tween is SetSpeedBased: a target 6 units away is
    /// reached in 0.4 s.
    /// </summary>
    private float spd =15f;

    void Awake()
    {
        base.Init();
    }

    public void DoAnimation(LivingEntity standardMob)
    {
        StartCoroutine(DelayShoot(standardMob));
    }

    IEnumerator DelayShoot(LivingEntity standardMob)
    {
        yield return new WaitForSeconds(.5f);

        if (!standardMob.isAlive)
        {
            GameManager.SetDespawn(myTransform);
            yield break;
        }

        standardMob.targetMob = FightManager.Instance.GetRandomMonster();
        

        startPos = standardMob.ShootPos.position;
        
        endPos = standardMob.targetMob.HitStandard.position;
        
        myTransform.position = startPos;
        
        GameManager.SetRot(myTransform, endPos);

        myTransform.DOMove(endPos, spd).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() =>
        {

            // Damage needs the caster to be alive on arrival, but the arrival particle and despawn
            // happen either way.
            if (standardMob.isAlive)
            {
                AtkOne(standardMob);
            }
            ParticleManager.Instance.Particle_AttackOneArrived(myTransform.position);
            GameManager.SetDespawn(myTransform);
        });
    }

    void AtkOne(LivingEntity standardMob)
    {
        // Stops here if no target was assigned.
        if (standardMob.targetMob == null) return;

        float totalDamage = GameManager.ReturnSkillDamage(standardMob.CurrentDamage, 2);

        standardMob.targetMob.TakeDamage(standardMob,totalDamage, 2);

    }
}

/*
 * Player skill: a projectile flies from the caster's ShootPos to a random boss, dealing a hit and
 * applying poison on arrival. myTransform and myBody come from ISkill and are set up by base.Init
 * in Awake. DelayShoot aims, waits 0.25 s, shows the body and tweens to the target in
 * AnimationTime. The hit and DelayDespawn run in the tween's OnComplete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Skill_G_10 : ISkill
{
    private float AnimationTime = .25f;
    /// <summary>
    /// Default value only; DelayShoot overwrites it with the target's position on every cast.
    /// </summary>
    private Vector3 endPos = new Vector3(9, 5, 0);

    void Awake()
    {
        base.Init();
    }

    public void DoAnimation(LivingEntity standardMob)
    {
        myBody.gameObject.SetActive(false);
        StartCoroutine(DelayShoot(standardMob));
    }

    IEnumerator DelayShoot(LivingEntity standardMob)
    {
        standardMob.targetMob = FightManager.Instance.GetRandomBoss();

        Vector2 startPos = standardMob.ShootPos.position;
        
        endPos = standardMob.targetMob.myTransform.position;

        myTransform.position = startPos;

        GameManager.SetRot(myTransform, endPos);
        
        yield return new WaitForSeconds(.25f);
        
        myBody.gameObject.SetActive(true);
        
        SoundManager.Instance.DoSkillSound(0);

        // Both values are captured before the flight, so a change to CurrentDamage during the 0.25
        // s move does not alter this hit. The poison amount is the raw CurrentDamage.
        float damage = GameManager.ReturnSkillDamage(standardMob.CurrentDamage, 3.5f); 
        float poisionDamage = standardMob.CurrentDamage;

        myTransform.DOMove(endPos, AnimationTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            // The caster must still be alive on arrival; otherwise only the despawn runs.
            if (standardMob.isAlive)
            {
                AttackOne(standardMob, damage);
                standardMob.targetMob.GetPoison(2f, poisionDamage);
                ParticleManager.Instance.SpawnSkill_G_10_Arrived(standardMob.targetMob.HitStandard.position);
                SoundManager.Instance.DoSkillSound(1);

            }
            
            StartCoroutine(DelayDespawn());

        });
    }
    
    IEnumerator DelayDespawn()
    {
        // Hidden before the yield, so the projectile vanishes on impact while the object lingers
        // for 1 s.
        myBody.gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        GameManager.SetDespawn(myTransform);
    }
}

/*
 * Swings Body at the caster, then strikes a random boss and heals the caster. DoAnimation starts
 * the 0.5 s rotation from 20 to -90 degrees directly, with no coroutine. DoAttack runs from the
 * rotation's completion callback, before the despawn.
 */
using DG.Tweening;
using UnityEngine;

public class Skill_P_9 : MonoBehaviour
{
    public Transform Body;

    private Transform myTransform;

    void Awake()
    {
        myTransform = transform;
    }

    public void DoAnimation(LivingEntity standardMob)
    {
        myTransform.position = standardMob.myTransform.position;
        Body.rotation = Quaternion.Euler(0, 0, 20);

        // The hit and heal happen only if the caster is alive and the fight still runs when the
        // swing finishes.
        Quaternion endRot = Quaternion.Euler(0, 0, -90);

        Body.DORotateQuaternion(endRot, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
        {
            if (FightManager.Instance.StartFight && standardMob.isAlive)
                DoAttack(standardMob);
            GameManager.SetDespawn(myTransform);
        });
    }

    void DoAttack(LivingEntity standardMob)
    {
        // The first particle plays on the caster's own HitStandard, not on the boss.
        var standardPos = standardMob.HitStandard.position;

        ParticleManager.Instance.Skill_P_9_Arrived(standardPos);

        var bulletDamage = GameManager.ReturnSkillDamage(standardMob.CurrentDamage, 2.3f);

        standardMob.targetMob = FightManager.Instance.GetRandomBoss();
        standardMob.targetMob.TakeDamage(standardMob, bulletDamage, 2);
        ParticleManager.Instance.SpawnHitParticle(standardMob.targetMob.HitStandard.position, 3);
        SoundManager.Instance.DoSkillSound(11);
        // The heal is half the damage dealt, rounded: 46 damage gives 23 health back.
        standardMob.GetHeal(Mathf.Round(bulletDamage/2));
    }



    
}

/*
 * DoAnimation only starts DelayShoot, which waits 0.5 s and despawns at once if the caster has
 * died. Otherwise it picks the boss, moves to ShootPos, aims and flies there at a fixed speed,
 * with the hit, particle and despawn all in the tween's completion callback.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

/// <summary>
/// Fires one speed-based projectile from the caster at a random boss and deals 1.5x skill damage
/// on arrival.
/// </summary>
public class Skill_G_7 : ISkill
{
    float spd = 15f;

    Vector3 startPos = new Vector3(3.5f, 12.75f, 0);
    Vector3 endPos = new Vector3(9f, 5f, 0);

    private void Awake()
    {
        Init();
    }

    public void DoAnimation(LivingEntity standardMob)
    {
        StartCoroutine(DelayShoot(standardMob));
    }
    IEnumerator DelayShoot(LivingEntity standardMob)
    {
        yield return new WaitForSeconds(0.5f);

        if (!standardMob.isAlive)
        {
            GameManager.SetDespawn(myTransform);
            yield break;
        }

        standardMob.targetMob = FightManager.Instance.GetRandomBoss();

        startPos = standardMob.ShootPos.position;
        endPos = standardMob.targetMob.HitStandard.position;
        myTransform.position = startPos;

        GameManager.SetRot(myTransform, endPos);

        // SetSpeedBased turns spd into a speed of 15 units per second, so flight time grows with
        // distance: a boss 7.5 units away is reached in 0.5 s.
        myTransform.DOMove(endPos, spd).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() =>
        {
            if (standardMob.isAlive)
            {
                var bulletDamage = GameManager.ReturnSkillDamage(standardMob.CurrentDamage, 1.5f);
                AttackOne(standardMob, bulletDamage);
            }

            ParticleManager.Instance.Skill_G_7_Arrived(myTransform.position);
            GameManager.SetDespawn(myTransform);

            
        });
    }
}

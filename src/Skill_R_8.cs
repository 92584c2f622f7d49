/*
 * Drops one projectile from a fixed start onto a random boss and deals 2.3x skill damage to that
 * one target. DoAnimation picks the boss and fixes endPos right away. delayDo waits 0.65 s,
 * despawns if the fight has ended, and otherwise flies to the stored point.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Skill_R_8 : ISkill
{
    float AnimationTime = 0.35f;

    Vector3 startPos = new Vector3(3.5f, 12.75f, 0);
    Vector3 endPos = new Vector3(9, 5, 0);

    private void Awake()
    {
        Init();
    }

    public void DoAnimation(LivingEntity standardMob)
    {
        myTransform.position = startPos;
        standardMob.targetMob = FightManager.Instance.GetRandomBoss();
        // endPos is captured at cast time, so the shot lands where the boss stood then, even if
        // the boss moves during the 0.65 s wait.
        endPos = standardMob.targetMob.HitStandard.position;
        GameManager.SetRot(myTransform, endPos);
        myBody.gameObject.SetActive(true);
        StartCoroutine(delayDo(standardMob));

    }

    IEnumerator delayDo(LivingEntity standardMob)
    {
        yield return new WaitForSeconds(0.65f);

        if (!FightManager.Instance.StartFight)
        {
            GameManager.SetDespawn(myTransform);
            yield break;
        }

        SoundManager.Instance.DoSkillSound(3);
        myTransform.DOMove(endPos, AnimationTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            // The caster's life is checked only on arrival, not before launch.
            if(standardMob.isAlive)
            {
                var damage = GameManager.ReturnSkillDamage(standardMob.CurrentDamage, 2.3f);
                AttackOne(standardMob, damage);
            }

            SoundManager.Instance.DoSkillSound(4);
            ParticleManager.Instance.Skill_R_6_Arrived(myTransform.position);
            myBody.gameObject.SetActive(false);

            StartCoroutine(DelayDespawn(2.5f));
        });
    }
    IEnumerator DelayDespawn(float t)
    {
        yield return new WaitForSeconds(t);
        GameManager.SetDespawn(myTransform);
    }
}

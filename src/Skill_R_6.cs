/*
 * Drops one projectile from a fixed point onto a fixed spot and damages all bosses on impact.
 * DoAnimation positions, aims and shows the body. delayDo then waits 0.05 s and despawns early if
 * the caster is dead or the fight has stopped; otherwise it tweens down over 1 s.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Skill_R_6 : ISkill
{
    float AnimationTime = 1f;

    Vector3 startPos = new Vector3(4, 13.75f, 0);
    Vector3 endPos = new Vector3(9, 5, 0);

    private void Awake()
    {
        Init();
    }

    public void DoAnimation(LivingEntity standardMob)
    {
        myTransform.position = startPos;
        GameManager.SetRot(myTransform, endPos);
        myBody.gameObject.SetActive(true);
        StartCoroutine(delayDo(standardMob));

    }

    IEnumerator delayDo(LivingEntity standardMob)
    {
        yield return new WaitForSeconds(0.05f);

        if (!standardMob.isAlive)
        {
            GameManager.SetDespawn(myTransform);
            yield break;
        }

        if(!FightManager.Instance.StartFight)
        {
            GameManager.SetDespawn(myTransform);
            yield break;
        }

        SoundManager.Instance.DoSkillSound(3);
        // Ease.InBack first pulls the projectile back, then speeds it toward endPos, so most of
        // the travel happens late in the second.
        myTransform.DOMove(endPos, AnimationTime).SetEase(Ease.InBack).OnComplete(() =>
        {
            if(standardMob.isAlive)
            {
                var damage = GameManager.ReturnSkillDamage(standardMob.CurrentDamage, 1.2f);
                DoAttackAll(standardMob, damage);
            }

            SoundManager.Instance.DoSkillSound(4);
            ParticleManager.Instance.Skill_R_6_Arrived(myTransform.position);
            ParticleManager.Instance.SpawnSkillP_8_Poof(myTransform.position);

            myBody.gameObject.SetActive(false);

            // The body is already hidden, but the object stays for another 2.5 s before it
            // despawns.
            StartCoroutine(DelayDespawn(2.5f));
        });
    }
    IEnumerator DelayDespawn(float t)
    {
        yield return new WaitForSeconds(t);
        GameManager.SetDespawn(myTransform);
    }
}

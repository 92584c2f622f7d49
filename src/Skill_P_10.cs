/*
 * Swings Body at the caster's position and, if the caster survives the swing, poisons a random
 * boss. DelayHit hides Body, sets it to 20 degrees, waits 0.25 s, then shows it and rotates it to
 * -110 degrees over 0.2 s. The completion callback applies the poison, hides Body and despawns.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Skill_P_10 : MonoBehaviour
{
    public Transform Body;

    private Transform myTransform;

    void Awake()
    {
        myTransform = transform;
    }

    public void DoAnimation(LivingEntity standardMob)
    {
        StartCoroutine(DelayHit(standardMob));
    }

    IEnumerator DelayHit(LivingEntity standardMob)
    {
        Body.gameObject.SetActive(false);

        myTransform.position = standardMob.myTransform.position;

        Body.rotation = Quaternion.Euler(0, 0, 20);

        yield return new WaitForSeconds(0.25f);

        Body.gameObject.SetActive(true);

        Quaternion endRot = Quaternion.Euler(0, 0, -110);

        SoundManager.Instance.DoSkillSound(10);

        Body.DORotateQuaternion(endRot, 0.2f).SetEase(Ease.InBack).OnComplete(() =>
        {
            if(standardMob.isAlive)
            {
                DoAttackPoison(standardMob);
            }

            Body.gameObject.SetActive(false);
            GameManager.SetDespawn(myTransform);
        });
    }

    void DoAttackPoison(LivingEntity standardMob)
    {
        if (!FightManager.Instance.StartFight)
        {
            return;
        }

        if(!standardMob.isAlive)
        {
            GameManager.SetDespawn(myTransform);
            return;
        }

        // Poison strength comes from startDamage rather than CurrentDamage, and the first argument
        // is a fixed 5, where Skill_G_6 passes SkillContinuesTime.
        float bulletDamage = standardMob.startDamage;

        standardMob.targetMob = FightManager.Instance.GetRandomBoss();
        standardMob.targetMob.GetPoison(5, bulletDamage);

        ParticleManager.Instance.Skill_P_10_Arrived(standardMob.targetMob.HitStandard.position);
        ParticleManager.Instance.SpawnSkill_P_10_Arrived(standardMob.targetMob.HitStandard.position);
    }
}

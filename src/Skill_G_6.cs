/*
 * Charges up at the caster, then fires one projectile at a random boss and poisons it on arrival.
 * DelayShoot waits 0.5 s, aims from ShootPos, and runs a 0.35 s linear tween whose completion
 * callback applies the poison, hides the body and despawns.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Skill_G_6 : ISkill
{
    float AnimationTime = 0.35f;

    Vector3 endPos = new Vector3(9, 5, 0);

    private void Awake()
    {
        Init();
    }

    public void DoAnimation(LivingEntity standardMob)
    {
        // The body stays hidden through the charge and reappears only once it has been moved to
        // ShootPos and rotated.
        myBody.gameObject.SetActive(false);
        StartCoroutine(DelayShoot(standardMob));
    }

    IEnumerator DelayShoot(LivingEntity standardMob)
    {
        ParticleManager.Instance.SpawnChargeParticle_Green_6(standardMob.HitStandard.position);

        yield return new WaitForSeconds(0.5f);

        standardMob.targetMob = FightManager.Instance.GetRandomBoss();
        endPos = standardMob.targetMob.HitStandard.position;
        myTransform.position = standardMob.ShootPos.position;

        GameManager.SetRot(myTransform, endPos);
        myBody.gameObject.SetActive(true);

        SoundManager.Instance.DoSkillSound(0);

        myTransform.DOMove(endPos, AnimationTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            ParticleManager.Instance.Skill_G_6_Arrived(myTransform.position);
            SoundManager.Instance.DoSkillSound(1);

            // Checked at arrival: if the caster died in flight, the poison is skipped but the
            // projectile still hides and despawns.
            if (FightManager.Instance.StartFight && standardMob.isAlive)
            {
                var damage = GameManager.ReturnSkillDamage(standardMob.CurrentDamage, 1.5f);
                standardMob.targetMob.GetPoison(standardMob.SkillContinuesTime, damage);
            }

            myBody.gameObject.SetActive(false);
            GameManager.SetDespawn(myTransform);
        });
    }




}

/*
 * Swings Body above the arena centre and hits every boss. DoAnimation places the effect at
 * (CenterPosition.x, 6.25) with Body hidden. DelayAni sets Body to 20 degrees, waits 0.3 s, shows
 * it and rotates it to -110 degrees over 0.375 s with a back-ease. If the caster is alive it then
 * damages all bosses, and in every case it hides Body and despawns.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Skill_R_9 : MonoBehaviour
{
    public Transform Body;

    private Transform myTransform;

    void Awake()
    {
        myTransform = transform;
    }

    public void DoAnimation(LivingEntity standardMob)
    {
        myTransform.position = new Vector2(Enums.CenterPosition.x, 6.25f);
        Body.gameObject.SetActive(false);

        StartCoroutine(DelayAni(standardMob));
    }

    IEnumerator DelayAni(LivingEntity standardMob)
    {
        Body.rotation = Quaternion.Euler(0, 0, 20);

        yield return new WaitForSeconds(0.3f);

        Body.gameObject.SetActive(true);

        Quaternion endRot = Quaternion.Euler(0, 0, -110);

        SoundManager.Instance.DoSkillSound(10);

        Body.DORotateQuaternion(endRot, 0.375f).SetEase(Ease.InBack).OnComplete(() =>
        {
            if(standardMob.isAlive)
            {
                DoAttackAll(standardMob);
            }

            Body.gameObject.SetActive(false);
            GameManager.SetDespawn(myTransform);
        });
    }
    void DoAttackAll(LivingEntity standardMob)
    {
        if(!FightManager.Instance.StartFight)
        {
            return;
        }

        var bulletDamage = GameManager.ReturnSkillDamage(standardMob.CurrentDamage, 1.5f);
        SoundManager.Instance.DoSkillSound(15);

        // Every boss takes the same damage, computed once above, and gets a hit particle at its
        // HitStandard.
        for (int i = FightManager.Instance.bossMobList.Count - 1; i >= 0; i--)
        {
            FightManager.Instance.bossMobList[i].TakeDamage(standardMob, bulletDamage, 2);
            ParticleManager.Instance.SpawnHitParticle(FightManager.Instance.bossMobList[i].HitStandard.position, 0);
            
        }
    }




}

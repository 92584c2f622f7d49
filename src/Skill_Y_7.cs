/*
 * Fires a volley of arrows that rains down near BossHeadObj and hits every boss. DelayShoot plays
 * a charge particle, hides the arrows, starts DelayDespawn and places the effect at ShootPos,
 * aimed at a point beside the target. It waits 1 s, then slides there in 0.15 s and releases the
 * arrows. DelayDespawn runs on its own clock: it deals the damage 1.5 s after the cast and
 * despawns AnimationTime later, 5 s after the cast.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Skill_Y_7 : MonoBehaviour
{
    [HideInInspector]
    public Transform myTransform;

    public Transform[] Arrows;
    public SpriteRenderer[] ArrowRenders;

    float AnimationTime = 3.5f;
    
    private void Awake()
    {
        myTransform = transform;
        SetOffArrows();
    }

    void SetOffArrows()
    {
        for (int i = 0; i < Arrows.Length; i++)
        {
            Arrows[i].gameObject.SetActive(false);
        }
    }

    public void DoAnimation(LivingEntity standardMob)
    {
        StartCoroutine(DelayShoot(standardMob));
    }
    IEnumerator DelayShoot(LivingEntity standardMob)
    {
        ParticleManager.Instance.SpawnChargeParticle_Yellow_7(standardMob.HitStandard.position);

        SetOffArrows();
        StartCoroutine(DelayDespawn(standardMob));

        myTransform.position = standardMob.ShootPos.position;
        standardMob.targetMob = FightManager.Instance.GetRandomBoss();

        // The target point keeps the effect's own height and sits 0.5 units right of the boss, so
        // the 0.15 s slide is horizontal.
        Vector3 endPos = new Vector3(standardMob.targetMob.myTransform.position.x + 0.5f, myTransform.position.y);

        GameManager.SetRot(myTransform, endPos);

        yield return new WaitForSeconds(1f);

        if(!standardMob.isAlive || !FightManager.Instance.StartFight)
        {
            GameManager.SetDespawn(myTransform);
            yield break;
        }

        // Read after the 1 s wait, so the arrows aim at where BossHeadObj is at firing time.
        Vector2 StandardPos = FightManager.Instance.BossHeadObj.myTransform.position;

        myTransform.DOMove(endPos, 0.15f).OnComplete(() =>
        {
            for (int i = 0; i < Arrows.Length; i++)
            {
                int index = i;

                // Each arrow lands within 2 units horizontally and 1.5 vertically of that point.
                // It starts 9 to 12 units above its landing y, turned 180 degrees to point down.
                var standardY = StandardPos.y + Random.Range(-1.5f, 1.5f);

                Arrows[index].position = new Vector2(StandardPos.x + Random.Range(-2f, 2f), standardY + Random.Range(9f, 12f));
                Arrows[index].rotation = Quaternion.Euler(0, 0, 180);

                // Arrows are staggered by 0.05 s per index, so with ten arrows the last starts
                // 0.45 s after the first, and each falls for 0.8 s.
                Arrows[index].DOMoveY(standardY, 0.8f).SetEase(Ease.InBack).SetDelay(index * 0.05f).OnStart(() =>
                    {
                        Arrows[index].gameObject.SetActive(true);
                        SoundManager.Instance.DoSkillSound(8);
                    }).OnComplete(() => 
                    {
                        Arrows[index].gameObject.SetActive(false);
                        ParticleManager.Instance.SpawnSkillP_8_Poof(Arrows[index].position);
                        SoundManager.Instance.DoSkillSound(9);
                    });
            }
        });
    }

    IEnumerator DelayDespawn(LivingEntity standardMob)
    {
        yield return new WaitForSeconds(1.5f);

        var Damage = GameManager.ReturnSkillDamage(standardMob.CurrentDamage, 1.2f);
        DoAttackAll(standardMob, Damage);

        yield return new WaitForSeconds(AnimationTime);
        GameManager.SetDespawn(myTransform);
    }

    void DoAttackAll(LivingEntity standardMob, float damage)
    {
        if (!FightManager.Instance.StartFight)
        {
            return;
        }

        for (int i = FightManager.Instance.bossMobList.Count - 1; i >= 0; i--)
        {
            FightManager.Instance.bossMobList[i].TakeDamage(standardMob, damage, 2);
        }
    }


    public void SetRot(Transform standardPos, Vector3 targetPos)
    {
        standardPos.up = targetPos - new Vector3(standardPos.position.x, standardPos.position.y, 0);
    }
}

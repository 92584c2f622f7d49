/*
 * Boss volley skill: a reused effect object aims toward a random player monster, then rains its
 * Arrows around the player head while a parallel timer applies area damage. DoAnimation starts
 * DelayShoot, which at once launches DelayDespawn, so two coroutines run side by side. DelayShoot
 * drives the visuals, and DelayDespawn handles damage at 1.5 s and despawn at 5 s (1.5 plus
 * AnimationTime). DoAttackAll checks only FightManager.StartFight, while DelayShoot also checks
 * the caster's isAlive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Boss_Skill_Atkall : MonoBehaviour
{
    [HideInInspector] public Transform myTransform;

    public Transform[] Arrows;
    public SpriteRenderer[] ArrowRenders;

    /// <summary>
    /// Seconds between the damage pass and despawn; with the 1.5 s wait before it, the object lives
    /// about 5 s after DoAnimation.
    /// </summary>
    float AnimationTime = 3.5f;

    void Awake()
    {
        myTransform = transform;
        // Arrows start hidden, and each one is shown only when its own fall tween starts.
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
        ParticleManager.Instance.SpawnBossChagrgeParticle(standardMob.HitStandard.position);

        // Hides arrows left over from a previous use of this object before new ones are placed.
        SetOffArrows();

        StartCoroutine(DelayDespawn(standardMob));

        myTransform.position = standardMob.ShootPos.position;

        standardMob.targetMob = FightManager.Instance.GetRandomMonster();
        
        // Keeps the object's own height and only moves x toward the target plus 0.5, e.g. a target
        // at x 2 gives endPos (2.5, current y).
        Vector3 endPos = new Vector3(standardMob.targetMob.myTransform.position.x+.5f , myTransform.position.y);

        GameManager.SetRot(myTransform, endPos);

        yield return new WaitForSeconds(1f);


        // After the 1 s wind-up the shot is cancelled if the caster died or the fight ended.
        if (!standardMob.isAlive || !FightManager.Instance.StartFight)
        {
            GameManager.SetDespawn(myTransform);
            yield break;
        }


        // Arrows land around the player head position captured here, not around the target
        // monster.
        Vector2 StandardPos = FightManager.Instance.playerHeadObj.myTransform.position;

        myTransform.DOMove(endPos, 0.15f).OnComplete(() =>
        {
            for (int i = 0; i < Arrows.Length; i++)
            {
                int index = i;

                // Landing y lies within ±1.5 of the head, the start lies 9 to 12 above that, and x
                // lies within ±2; e.g. a head at (0,1) can give landing y 2 and start (−1.2,
                // 12.5).
                float randomYDir = StandardPos.y + Random.Range(-1.5f, 1.5f);

                Arrows[index].position =
                    new Vector2(StandardPos.x + Random.Range(-2f, 2f), randomYDir + Random.Range(9f, 12f));
                // Turns each arrow upside down for the fall.
                Arrows[index].rotation = Quaternion.Euler(0, 0, 180);

                // Each arrow falls with InBack over 0.8 s, staggered 0.05 s per index, so arrow 4
                // starts 0.2 s after arrow 0. The copied index lets each callback keep its own
                // arrow.
                Arrows[index].DOMoveY(randomYDir, 0.8f).SetEase(Ease.InBack).SetDelay(index * .05f).OnStart(() =>
                {
                    Arrows[index].gameObject.SetActive(true);
                }).OnComplete(() =>
                {
                    Arrows[index].gameObject.SetActive(false);
                    ParticleManager.Instance.SpawnSkillP_8_Poof(Arrows[index].position);
                });
            }
        });
    }

    IEnumerator DelayDespawn(LivingEntity standardMob)
    {
        yield return new WaitForSeconds(1.5f);

        DoAttackAll(standardMob);

        yield return new WaitForSeconds(AnimationTime);

        GameManager.SetDespawn(myTransform);
    }

    void DoAttackAll(LivingEntity standardMob)
    {
        if (!FightManager.Instance.StartFight) return;

        float totalDamage = GameManager.ReturnSkillDamage(standardMob.CurrentDamage, 1.2f);

        // Walks backwards so the indices stay valid if TakeDamage removes a monster from
        // CurrentSpawnedMonster.
        for (int i = MixManager.Instance.CurrentSpawnedMonster.Count - 1; i >= 0; i--)
        {
            MixManager.Instance.CurrentSpawnedMonster[i].TakeDamage(standardMob, totalDamage, 2);
        }
    }
}

/*
 * Player skill: Spears thrust sideways from the top centre and fade, while all bosses take damage
 * as the thrust begins. Awake caches each spear's SpriteRenderer and starting local x so that
 * every cast can reset them. DelayShoot then shows a charge particle, waits 0.25 s, starts a 2 s
 * despawn timer, applies DoAttackAll and runs one staggered tween chain per spear.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Skill_B_8 : MonoBehaviour
{
    Transform myTransform;
    public Transform[] Spears;

    /// <summary>
    /// Parallel to Spears: renders[i] belongs to Spears[i], and DefaultXs[i] holds that spear's
    /// rest x.
    /// </summary>
    SpriteRenderer[] renders;

    float[] DefaultXs;

    void Awake()
    {
        myTransform = transform;

        DefaultXs = new float [Spears.Length];
        renders = new SpriteRenderer[Spears.Length];

        for (int i = 0; i < renders.Length; i++)
        {
            renders[i] = Spears[i].GetComponent<SpriteRenderer>();
        }

        for (int i = 0; i < DefaultXs.Length; i++)
        {
            DefaultXs[i] = Spears[i].localPosition.x;
        }      
        Init();
    }

    void Init()
    {
        for (int i = 0; i < Spears.Length; i++)
        {
            Spears[i].gameObject.SetActive(false);
        }
    }

    public void DoAnimation(LivingEntity standardMob)
    {
        Init();

        StartCoroutine(DelayShoot(standardMob));
    }

    IEnumerator DelayShoot(LivingEntity standardMob)
    {
        ParticleManager.Instance.SpawnChargeParticle_Blue_8 (standardMob.HitStandard.position);
        
        yield return new WaitForSeconds(0.25f);

        StartCoroutine(DelayDespawn());
        
        // Damage lands before any spear appears; the spear tweens do not affect it.
        DoAttackAll(standardMob);

        myTransform.position = new Vector2(Enums.CenterPosition.x, 6.25f);

        for (int i = 0; i < renders.Length; i++)
        {
            // A zero-duration fade restores full alpha, since the last cast left each spear faded
            // to 0.
            renders[i].DOFade(1f, 0);
        }

        for (int i = 0; i < Spears.Length; i++)
        {
            int index = i;

            // Snaps back to the rest x, because the previous thrust ended 3 units further right.
            Spears[index].DOLocalMoveX(DefaultXs[index], 0);

            // Each spear waits a random 0 to 0.3 s, moves 3 units in 0.2 s, then fades over 0.25
            // s. The slowest finishes about 0.75 s after the damage, well inside the 2 s despawn
            // timer.
            Spears[index].DOLocalMoveX(DefaultXs[index] + 3f, 0.2f).SetDelay(Random.Range(0f, .3f)).OnStart(() =>
            {
                SoundManager.Instance.DoSkillSound(5);
                Spears[index].gameObject.SetActive(true);
            }).OnComplete(() =>
            {
                renders[index].DOFade(0, 0.25f).OnComplete(() =>
                {
                    Spears[index].gameObject.SetActive(false);

                });
            });

        }
    }

    IEnumerator DelayDespawn()
    {
        yield return new WaitForSeconds(2f);
        GameManager.SetDespawn(myTransform);
    }

    void DoAttackAll(LivingEntity standardMob)
    {
        if (!FightManager.Instance.StartFight) return;

        // A dead caster makes the object despawn at once instead of dealing damage.
        if (!FightManager.Instance.StartFight || !standardMob.isAlive)
        {
            GameManager.SetDespawn(myTransform);

            return;
        }

        float totalDamage = GameManager.ReturnSkillDamage(standardMob.CurrentDamage, 1.5f);
        // Reverse order keeps the indices valid if TakeDamage removes bosses from bossMobList.
        for (int i = FightManager.Instance.bossMobList.Count - 1; i >= 0; i--)
        {
            FightManager.Instance.bossMobList[i].TakeDamage(standardMob, totalDamage, 2);
        }
    }
}

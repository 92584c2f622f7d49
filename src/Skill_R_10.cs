/*
 * Sends a set of Meteos diagonally over the arena centre and damages every boss. Awake caches each
 * one's start and end local positions and its renderer. DelayDoAni resets them with Init, shows a
 * charge particle and waits 0.25 s. It despawns if the caster has died and otherwise launches
 * every one. DelayDespawn starts at that same moment, applies the damage 0.7 s later and despawns
 * 2.5 s after that.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Skill_R_10 : MonoBehaviour
{
    private Transform myTransform;

    public Transform[] Meteos;

    SpriteRenderer[] renders;

    Vector3[] StartPositions;
    Vector3[] EndPositions;

    void Awake()
    {
        myTransform = transform;

        StartPositions = new Vector3[Meteos.Length];
        EndPositions = new Vector3[Meteos.Length];

        renders = new SpriteRenderer[Meteos.Length];

        for(int i = 0; i < StartPositions.Length; i++)
        {
            StartPositions[i] = Meteos[i].localPosition;
            // Each one moves 6 right and 8 down in local space: a start of (1, 2) ends at (7, -6),
            // with z forced to 0.
            EndPositions[i] = new Vector3(StartPositions[i].x + 6, StartPositions[i].y - 8, 0);
        }

        for(int i = 0; i < renders.Length; i++)
        {
            renders[i] = Meteos[i].GetComponent<SpriteRenderer>();
        }

        Init();
    }

    public void DoAnimation(LivingEntity standardMob)
    {
        StartCoroutine(DelayDoAni(standardMob));
    }

    IEnumerator DelayDoAni(LivingEntity standardMob)
    {
        // Landing only disables the renderer, so Init must re-enable every renderer as well as
        // hide the objects before a new cast.
        Init();

        ParticleManager.Instance.SpawnChargeParticle_Red_10(standardMob.HitStandard.position);

        yield return new WaitForSeconds(0.25f);

        if (!standardMob.isAlive)
        {
            GameManager.SetDespawn(myTransform);
            yield break;
        }

        SoundManager.Instance.DoSkillSound(3);

        myTransform.position = new Vector2(Enums.CenterPosition.x, 6.25f);
        
        for(int i = 0; i < Meteos.Length; i++)
        {
            int index = i;

            Meteos[index].gameObject.SetActive(true);
            Meteos[index].localPosition = StartPositions[index];
            // Random delays of up to 0.34 s plus the 0.5 s move mean the last one lands at most
            // 0.84 s after launch.
            Meteos[index].DOLocalMove(EndPositions[index], 0.5f).SetDelay(Random.Range(0, 0.34f)).SetEase(Ease.InBack)
                .OnComplete(() => 
                {
                    ParticleManager.Instance.Skill_R_6_Arrived(Meteos[index].position);
                    renders[index].enabled = false;
                });
        }

        StartCoroutine(DelayDespawn(standardMob));
    }

    IEnumerator DelayDespawn(LivingEntity standardMob)
    {
        yield return new WaitForSeconds(0.7f);

        SoundManager.Instance.DoSkillSound(4);

        // The caster's life is checked again here because 0.7 s have passed since the launch
        // check.
        if (standardMob.isAlive)
        {
            DoAttackAll(standardMob);
        }

        yield return new WaitForSeconds(2.5f);
        GameManager.SetDespawn(myTransform);
    }

    void DoAttackAll(LivingEntity standardMob)
    {
        if (!FightManager.Instance.StartFight)
        {
            return;
        }

        var damage = GameManager.ReturnSkillDamage(standardMob.CurrentDamage, 2f);

        for (int i = FightManager.Instance.bossMobList.Count - 1; i >= 0; i--)
        {
            FightManager.Instance.bossMobList[i].TakeDamage(standardMob, damage, 2);
        }
    }

    void Init()
    {
        for(int i = 0; i < Meteos.Length; i++)
        {
            Meteos[i].gameObject.SetActive(false);
        }
        for(int i = 0; i < renders.Length; i++)
        {
            renders[i].enabled = true;
        }
    }
}

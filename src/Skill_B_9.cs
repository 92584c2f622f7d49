/*
 * Player skill: Boomerangs fly across the screen in random directions, and every boss is hit once
 * 0.5 s after the call. DoAnimation places the object at the top centre, starts one tween per
 * boomerang, then starts DelayDespawn. DelayDespawn applies DoAttackAll after 0.5 s and despawns
 * the object 2 s after that.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Skill_B_9 : MonoBehaviour
{
    public Transform[] Boomerangs;

    /// <summary>
    /// Direction for each boomerang: true starts at local x −9 and ends at +9, false does the
    /// reverse.
    /// </summary>
    private bool[] temps;
    Transform myTransform;

    void Awake()
    {
        myTransform = transform;
        temps = new bool[Boomerangs.Length];
        Init();
    }

    void Init()
    {
        for (int i = 0; i < Boomerangs.Length; i++)
        {
            Boomerangs[i].gameObject.SetActive(false);
        }
    }

    public void DoAnimation(LivingEntity standardMob)
    {
        Init();

        myTransform.position = new Vector2(Enums.CenterPosition.x, 6.25f);

        for (int i = 0; i < Boomerangs.Length; i++)
        {
            int index = i;
            Boomerangs[index].gameObject.SetActive(true);

            // Integer Random.Range excludes the upper bound, giving 0 or 1 with equal odds.
            temps[index] = Random.Range(0, 2).Equals(0);
            
            float defalutX = temps[index] ? -9 : 9;
            float endX = temps[index] ? 9 : -9;

            Boomerangs[index].localPosition = new Vector3(defalutX, Random.Range(-5f, 5), 0);

            Vector3 endPos = new Vector3(endX, Random.Range(-5f, 5), 0);
            
            // A delay of up to 1.1 s plus the 0.5 s move ends by 1.6 s, before the despawn at 2.5
            // s. The later SetEase(Ease.Linear) replaces InBack.
            Boomerangs[index].DOLocalMove(endPos, 0.5f).SetEase(Ease.InBack).SetDelay(Random.Range(0, 1.1f)).SetEase(Ease.Linear).OnComplete(() =>
            {
                Boomerangs[index].gameObject.SetActive(false);
            });
        }

        StartCoroutine(DelayDespawn(standardMob));
    }

    IEnumerator DelayDespawn(LivingEntity standardMob)
    {
        yield return new WaitForSeconds(.5f);
        DoAttackAll(standardMob);
        yield return new WaitForSeconds(2f);
        GameManager.SetDespawn(myTransform);
    }

    void DoAttackAll(LivingEntity standardMob)
    {
        if (!FightManager.Instance.StartFight) return;

        // Outside an active fight no damage is dealt, and if the caster is dead the object
        // despawns immediately.
        if (!FightManager.Instance.StartFight || !standardMob.isAlive)
        {
            GameManager.SetDespawn(myTransform);
            return;
        }
        
        float totalDamage = GameManager.ReturnSkillDamage(standardMob.CurrentDamage, 1.5f);
        // Reverse order keeps the indices valid if TakeDamage removes bosses; each boss hit also
        // spawns a SpawnHitParticle effect with the argument 4.
        for (int i = FightManager.Instance.bossMobList.Count - 1; i >= 0; i--)
        {
            FightManager.Instance.bossMobList[i].TakeDamage(standardMob, totalDamage,2);
            ParticleManager.Instance.SpawnHitParticle(FightManager.Instance.bossMobList[i].HitStandard.position, 4);
        }
    }
}

/*
 * Player skill: Boomerangs cross the screen as decoration while a coroutine hits up to hitCount
 * distinct random bosses after 0.5 s. DoAnimation places the object at the top centre, launches
 * each boomerang tween and starts HitRandomTargets5. HitRandomTargets5 then starts DelayDespawn,
 * which removes the object 1.5 s later. The tweens and the damage are not linked: only the
 * coroutine's wait sets when damage lands.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;


public class Skill_BROWN_9 : MonoBehaviour
{
    public Transform[] Boomerangs;
    Transform myTransform;

    /// <summary>
    /// Direction flag for each boomerang: true means left to right.
    /// </summary>
    private bool[] temps;

    /// <summary>
    /// Upper bound on the number of distinct bosses hit per cast.
    /// </summary>
    private int hitCount = 5;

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
            Boomerangs[i].gameObject.SetActive(true);

            int index = i;

            // Integer Random.Range(0, 2) excludes 2, so this is a 50/50 coin flip.
            temps[index] = Random.Range(0, 2).Equals(0);
            
            // Starts on one side at local x ±9 and ends on the opposite side, with random start
            // and end heights between −5 and 5.
            float defalutX = temps[index] ? -9 : 9;
            float endX = temps[index] ? 9 : -9;

            Boomerangs[index].localPosition = new Vector3(defalutX, Random.Range(-5f, 5), 0);

            Vector3 endPos = new Vector3(endX, Random.Range(-5f, 5), 0);

            // The later SetEase(Ease.Linear) replaces InBack, so the move is linear. Each start
            // waits a random 0 to 0.4 s and plays sound 16 when it begins.
            Boomerangs[index].DOLocalMove(endPos, 0.5f).SetEase(Ease.InBack).SetDelay(Random.Range(0, 0.4f))
                .SetEase(Ease.Linear).OnComplete(() =>
                    {
                        Boomerangs[index].gameObject.SetActive(false);
                    })
                .OnStart(() =>
                {
                    SoundManager.Instance.DoSkillSound(16);
                });
        }

        StartCoroutine(HitRandomTargets5(standardMob));
    }

    IEnumerator HitRandomTargets5(LivingEntity standardMob)
    {
        yield return new WaitForSeconds(0.5f);
        
        List<LivingEntity> temp = new List<LivingEntity>();
        
        // Damage is computed once, so every hit in this cast uses the same value.
        float damage = GameManager.ReturnSkillDamage(standardMob.CurrentDamage, 1.2f);
        
        for (int i = 0; i < hitCount; i++)
        {
            // Drawn before the bound check. With an empty list, Random.Range(0, 0) returns 0, but
            // the break exits before any indexing.
            int randomEnemyNum = Random.Range(0, FightManager.Instance.bossMobList.Count);

            // Caps hits at the list size, e.g. 3 bosses give 3 hits instead of 5.
            if(i >= FightManager.Instance.bossMobList.Count) break;
            
            if (temp.Contains(FightManager.Instance.bossMobList[randomEnemyNum]))
            {
                // A repeated pick undoes the increment and redraws, so drawing continues until an
                // unused boss comes up.
                i--;
                continue;            
            }
            else
                temp.Add(FightManager.Instance.bossMobList[randomEnemyNum]);
            
            // A dead boss, or any pick made after the fight stops, still uses up a hit slot but
            // takes no damage.
            if (FightManager.Instance.StartFight && FightManager.Instance.bossMobList[randomEnemyNum].isAlive)
            {
                FightManager.Instance.bossMobList[randomEnemyNum].TakeDamage(standardMob, damage, 2);
               ParticleManager.Instance.SpawnHitParticle(FightManager.Instance.bossMobList[randomEnemyNum].HitStandard.position, 2);

            }  
        }
        
        
       

        StartCoroutine(DelayDespawn());
    }

    IEnumerator DelayDespawn()
    {
        yield return new WaitForSeconds(1.5f);
        GameManager.SetDespawn(myTransform);
    }
}

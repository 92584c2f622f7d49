/*
 * Player skill: a Body sprite sweeps from a fixed start point to an end point off to the right,
 * and every boss takes damage as it arrives. DoAnimation shows the body and starts DelayAni. After
 * 0.3 s, DelayAni starts the 0.35 s move and DelayDespawn together, so DelayDespawn's 0.35 s wait
 * lines the damage up with the end of the move. The object despawns 1 s after that.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Skill_B_10 : MonoBehaviour
{
    public Transform myBody;
    
    Transform myTransform;
    /// <summary>
    /// World positions: the sweep goes right and slightly down, 16.5 units in x over 0.35 s.
    /// </summary>
    Vector3 startPos = new Vector3(-1.5f, 7f, 0);
    Vector3 endPos = new Vector3(15, 4f, 0);
    
    void Awake()
    {
        myTransform = transform;
        Init();
    }

    void Init()
    {
        myBody.gameObject.SetActive(false);
    }

    public void DoAnimation(LivingEntity standardMob)
    {
        Init();

        myTransform.position = startPos;
        
        myBody.gameObject.SetActive(true);
        
        StartCoroutine(DelayAni(standardMob));
    }

    IEnumerator DelayAni(LivingEntity standardMob)
    {
        yield return new WaitForSeconds(0.3f);
        
        SoundManager.Instance.DoSkillSound(6);

        myTransform.DOMove(endPos, .35f).SetEase(Ease.Linear).OnComplete(() =>
        {
            // The body hides at the end point, while the object itself stays until DelayDespawn
            // finishes.
            myBody.gameObject.SetActive(false);
        });
        
        StartCoroutine(DelayDespawn(standardMob));
    }

    IEnumerator DelayDespawn(LivingEntity standardMob)
    {
        yield return new WaitForSeconds(0.35f);
        
        DoAttackAll(standardMob);
        
        yield return new WaitForSeconds(1f);

        GameManager.SetDespawn(myTransform);
    }

    void DoAttackAll(LivingEntity standardMob)
    {
        // Outside an active fight nothing is hit. If the caster has died, the object despawns at
        // once instead of dealing damage.
        if (!FightManager.Instance.StartFight) return;

        if (!FightManager.Instance.StartFight || !standardMob.isAlive)
        {
            GameManager.SetDespawn(myTransform);
            return;
        }
        
        float totalDamage = GameManager.ReturnSkillDamage(standardMob.CurrentDamage, 2);
        
        // Iterated from the end so the indices stay valid if TakeDamage removes a boss from
        // bossMobList; each boss gets its own arrival particle.
        for (int i = FightManager.Instance.bossMobList.Count - 1; i >= 0; i--)
        {
            FightManager.Instance.bossMobList[i].TakeDamage(standardMob, totalDamage,2);
            ParticleManager.Instance.SpawnSkill_B_10_Arrived(FightManager.Instance.bossMobList[i].HitStandard.position);
        }
    }
}

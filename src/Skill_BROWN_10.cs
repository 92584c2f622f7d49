/*
 * Player skill that swings a Body sprite down from the top centre, then hits one random boss and
 * heals the caster. DelayAni hides and tilts Body, shows it after 0.4 s and rotates it from 20 to
 * −110 degrees in 0.2 s. The attack and the despawn run in the rotation's OnComplete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Skill_BROWN_10 : MonoBehaviour
{
    public Transform Body;

    Transform myTransform;
  
    void Awake()
    {      
        myTransform = transform;
    }

    public void DoAnimation(LivingEntity standardMob)
    {
        StartCoroutine(DelayAni(standardMob));
    }

    IEnumerator DelayAni(LivingEntity standardMob)
    {
      // Reset on each use, so a reused object does not show the last swing pose.
      Body.gameObject.SetActive(false);
        
        myTransform.position = new Vector2(Enums.CenterPosition.x, 5.25f);
        Body.rotation = Quaternion.Euler(0, 0, 20);
        yield return new WaitForSeconds(0.4f);
        Body.gameObject.SetActive(true);
        Quaternion endRot = Quaternion.Euler(0, 0, -110);
       
        SoundManager.Instance.DoSkillSound(6);
        
        Body.DORotateQuaternion(endRot, .2f).SetEase(Ease.InBack).OnComplete(() =>
        {
            if (standardMob.isAlive)
            {
                DoAttack(standardMob);
            }
            // Despawn runs whether or not the caster survived the swing.
            GameManager.SetDespawn(myTransform);
        });
    }

    void DoAttack(LivingEntity standardMob)
    {
        ParticleManager.Instance.SpawnSkill_BROWN_10_Poof(standardMob.HitStandard.position);
        
        
        LivingEntity enemy = FightManager.Instance.GetRandomBoss();
        
        float totalDamage = GameManager.ReturnSkillDamage(standardMob.CurrentDamage, 2.75f);
        
        enemy.TakeDamage(standardMob, totalDamage,2);
        
        // Heals half of the damage value, rounded with Mathf.Round; e.g. 64 damage heals 32.
        standardMob.GetHeal(Mathf.Round(totalDamage/2));
    }
}

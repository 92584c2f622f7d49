/*
 * Player skill: a Body sprite appears at the top centre tilted 20 degrees, swings to −110 degrees
 * with a bounce, and then damages every boss. DoAnimation positions the object and starts
 * DelayAni. The damage, a sound, a poof effect and DelayDespawn all run in the rotation's
 * OnComplete, so they trigger about 0.625 s after the call.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Skill_B_6 : MonoBehaviour
{
    public Transform Body;

    Transform myTransform;

    void Awake()
    {
        myTransform = transform;
    }

    public void DoAnimation(LivingEntity standardMob)
    {
        myTransform.position = new Vector2(Enums.CenterPosition.x, 6.25f);

        // Hidden until the 0.25 s delay passes, so no leftover pose from a previous use is seen.
        Body.gameObject.SetActive(false);

        StartCoroutine(DelayAni(standardMob));
    }

    IEnumerator DelayAni(LivingEntity standardMob)
    {
        yield return new WaitForSeconds(0.25f);
        
        Body.rotation = Quaternion.Euler(0, 0, 20);
        
        Body.gameObject.SetActive(true);

        // Checked after Body is shown; a dead caster ends the skill before the swing.
        if (!standardMob.isAlive)
        {
            GameManager.SetDespawn(myTransform);
            yield break;
        }

        Quaternion endRot = Quaternion.Euler(0, 0, -110);
        
        SoundManager.Instance.DoSkillSound(6);

        Body.DORotateQuaternion(endRot, .375f).SetEase(Ease.OutBounce).OnComplete(() =>
        {
            // The caster is checked again because it can die during the 0.375 s swing, and the
            // cleanup below runs either way.
            if (standardMob.isAlive)
            {
                DoAttackAll(standardMob);
            }
            
            StartCoroutine(DelayDespawn());
            
            SoundManager.Instance.DoSkillSound(4);
            
            // The poof uses a fixed world point, not a boss position.
            Vector2 poofPos = new Vector2(9f, 5f);

            ParticleManager.Instance.SpawnSkillP_8_Poof(poofPos);
        });
    }

    IEnumerator DelayDespawn()
    {
        // Runs before the first yield, so Body disappears as soon as the swing ends.
        Body.gameObject.SetActive(false);
        yield return new WaitForSeconds(.5f);
        GameManager.SetDespawn(myTransform);
    }

    void DoAttackAll(LivingEntity standardMob)
    {
        if (!FightManager.Instance.StartFight) return;


        float totalDamage = GameManager.ReturnSkillDamage(standardMob.CurrentDamage, 1.2f);
        
        // Reverse order keeps the indices valid if TakeDamage removes bosses from the list.
        for (int i = FightManager.Instance.bossMobList.Count - 1; i >= 0; i--)
        {
            FightManager.Instance.bossMobList[i].TakeDamage(standardMob, totalDamage,2);
        }
    }
}

/*
 * Strikes a random boss with flickering thunders after a long wind-up. DoAnimation hides both
 * thunders and starts DoCoroutine, which waits 1.5 s and despawns if the fight ended or the caster
 * died. Otherwise it deals skill damage with factor 2, moves onto the target, turns on the skill
 * flash and flickers the thunders before a final particle and despawn.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Skill_Y_10 : MonoBehaviour
{
    private Transform myTransform;

    public Transform[] thunders;

    void Awake()
    {
        myTransform = transform;
    }
    void Init()
    {
        for (int i = 0; i < thunders.Length; i++)
        {
            thunders[i].gameObject.SetActive(false);
        }
    }

    public void DoAnimation(LivingEntity standardMob)
    {
        Init();

        StartCoroutine(DoCoroutine(standardMob));
    }

    IEnumerator DoCoroutine(LivingEntity standardMob)
    {
        yield return new WaitForSeconds(1.5f);

        if (!FightManager.Instance.StartFight || !standardMob.isAlive)
        {
            GameManager.SetDespawn(myTransform);
            yield break;
        }

        var damage = GameManager.ReturnSkillDamage(standardMob.CurrentDamage, 2);
        standardMob.targetMob = FightManager.Instance.GetRandomBoss();
        standardMob.targetMob.TakeDamage(standardMob, damage, 2);

        Vector3 targetPos = standardMob.targetMob.myTransform.position;
        myTransform.position = targetPos;

        SkillManager.Instance.SetSkillFlash(true);
        SoundManager.Instance.DoSkillSound(14);

        // Six steps of 0.025 s alternate thunders[0] and thunders[1], about 0.15 s in all. The
        // flicker starts with thunders[0] shown and ends with only thunders[1] on, so at least two
        // thunders are required.
        int count = 6;
        bool temp = false;
        
        for(int i = 0; i < count; i++)
        {
            thunders[0].gameObject.SetActive(!temp);
            thunders[1].gameObject.SetActive(temp);

            temp = !temp;

            yield return new WaitForSeconds(0.025f);
        }

        ParticleManager.Instance.SpawnSkill_Y_10_Arrived(targetPos);
        GameManager.SetDespawn(myTransform);
    }

}

/*
 * Slides a row of spears sideways at the caster's position and takes half of a random boss's
 * health. Awake records each spear's starting local x so that Init can put every spear back and
 * hide it before each cast. DelayAnimation waits 0.4 s, launches the spear tweens, applies the
 * damage in that same frame and schedules the despawn 0.5 s later.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Skill_G_9 : MonoBehaviour
{
    private Transform myTransform;

    public Transform[] spears;
    float[] localX;

    void Awake()
    {
        myTransform = transform;
        // localX must be filled before Init runs, because Init rebuilds each spear's position from
        // it.
        localX = new float[spears.Length];

        for(int i = 0; i < localX.Length; i++)
        {
            localX[i] = spears[i].localPosition.x;
        }

        Init();
    }
    void Init()
    {
        for (int i = 0; i < spears.Length; i++)
        {
            spears[i].localPosition = new Vector2(localX[i], spears[i].localPosition.y);
            spears[i].gameObject.SetActive(false);
        }
    }

    public void DoAnimation(LivingEntity standardMob)
    {
        Init();
        StartCoroutine("DelayAnimation", standardMob);
    }
    IEnumerator DelayAnimation(LivingEntity standardMob)
    {
        standardMob.targetMob = FightManager.Instance.GetRandomBoss();
        myTransform.position = standardMob.myTransform.position;

        yield return new WaitForSeconds(0.4f);
        SoundManager.Instance.DoSkillSound(2);

        for (int i = 0; i < spears.Length; i++)
        {
            // A per-iteration copy is needed because the callbacks run later and would otherwise
            // all see the final value of the shared loop variable i.
            int index = i;
            spears[index].DOLocalMoveX(localX[index] + 2f, 0.2f).SetEase(Ease.Linear).SetDelay(UnityEngine.Random.Range(0, 0.1f))
                .OnStart(() =>
            {
                spears[index].gameObject.SetActive(true);
                
            }).OnComplete(() => { spears[index].gameObject.SetActive(false); });
        }

        if (standardMob.isAlive)
        {
            // Damage is half the target's current health, rounded; a boss at 80 health takes 40.
            var dmg = Mathf.Round(standardMob.targetMob.health/2);
            standardMob.targetMob.TakeDamage(standardMob, dmg, 2);
        }

        ParticleManager.Instance.Skill_G_9_Arrived(standardMob.targetMob.HitStandard.position);
        StartCoroutine(DelayDespawn());
    }
    IEnumerator DelayDespawn()
    {
        yield return new WaitForSeconds(0.5f);
        GameManager.SetDespawn(myTransform);
    }
}

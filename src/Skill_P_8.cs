/*
 * Pops arrows up at a fixed point and hits every boss at once. DoAnimation resets the arrows,
 * places the effect at (9, 5.75) and starts DelayDoAni. DelayDoAni waits 0.4 s and schedules the
 * despawn 1.5 s later through SetPoof. It then animates each arrow with its own random delay and
 * deals the damage immediately instead of waiting for the arrows.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Skill_P_8 : MonoBehaviour
{
    private Transform myTransform;

    public Transform[] Arrows;
    public SpriteRenderer[] ArrowRenders;
    /// <summary>
    /// Only the y of each entry is read, as that arrow's resting local height. Because entries are
    /// indexed by arrow, Arrows and ArrowRenders may hold at most three entries and must share the
    /// same order.
    /// </summary>
    Vector3[] localPositions = new[] {
        new Vector3(-1.25f, 1f, 0),
        new Vector3(1, 2f, 0),
        new Vector3(0.1f, 0, 0)
    };
    

    private void Awake()
    {
        myTransform = transform;
        Init();
    }

    private void Init()
    {
        for (int i = 0; i < ArrowRenders.Length; i++)
        {
            // A zero-duration fade drops alpha to 0, so each arrow fades in from invisible.
            ArrowRenders[i].DOFade(0, 0);
        }

        for (int i = 0; i < Arrows.Length; i++)
        {
            Arrows[i].gameObject.SetActive(false);
        }
    }

    public void DoAnimation(LivingEntity standardMob)
    {
        Init();

        var standardPos = new Vector2(9, 5.75f);
        myTransform.position = standardPos;

        StartCoroutine(DelayDoAni(standardMob));
    }

    IEnumerator DelayDoAni(LivingEntity standardMob)
    {
        yield return new WaitForSeconds(0.4f);
        StartCoroutine(SetPoof());

        for (int i = 0; i < Arrows.Length; i++)
        {
            int index = i;
            var delayTime = UnityEngine.Random.Range(0, 0.25f);
            Arrows[index].gameObject.SetActive(true);

            // After delayTime the arrow jumps 2 units below its rest height (index 0: from 1 down
            // to -1). The fade's OnStart fires after the same delay and bounces the arrow back up
            // over 0.5 s.
            Arrows[index].DOLocalMoveY(localPositions[index].y - 2, 0f).SetDelay(delayTime);
            ArrowRenders[index].DOFade(1, 0.25f).SetDelay(delayTime).OnStart(() =>
            {
                Arrows[index].DOLocalMoveY(localPositions[index].y, 0.5f).SetEase(Ease.OutBounce);
                ParticleManager.Instance.SpawnSkillP_8_Poof(Arrows[index].position);
                SoundManager.Instance.DoSkillSound(2);
            }).OnComplete(() =>
            {
                ArrowRenders[index].DOFade(0, 0.2f).OnComplete(() =>
                {
                    Arrows[index].gameObject.SetActive(false);
                });
            });
        }

        DoAttackAll(standardMob);
    }

    IEnumerator SetPoof()
    {
        yield return new WaitForSeconds(1.5f);
        GameManager.SetDespawn(myTransform);
    }

    void DoAttackAll(LivingEntity standardMob)
    {
        if (!FightManager.Instance.StartFight)
        {
            return;
        }

        if (!standardMob.isAlive)
        {
            GameManager.SetDespawn(myTransform);
            return;
        }

        var damage = GameManager.ReturnSkillDamage(standardMob.CurrentDamage, 1.5f);

        for (int i = FightManager.Instance.bossMobList.Count - 1; i >= 0; i--)
        {
            FightManager.Instance.bossMobList[i].TakeDamage(standardMob, damage, 2);
        }
    }
}

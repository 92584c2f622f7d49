/*
 * Plays a spear volley above the screen center, then damages every boss once. DelayShoot sets the
 * timing: 0.15 s after DoAnimation it starts each spear's tween, 0.35 s later it deals damage if
 * the caster still lives, and 1.5 s after that the object despawns. Awake records each spear's
 * starting x before Init moves the spears there and hides them.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Skill_Y_9 : MonoBehaviour
{
    Transform myTransform;
    public Transform[] spears;          // 창들
    /// <summary>
    /// Start x of each spear, indexed like spears; each tween's target is this value plus 5.
    /// </summary>
    float[] localX;                     // 창 ORG 좌표

    void Awake()
    {
        myTransform = transform;
        localX = new float[spears.Length];
        for (int i = 0; i < localX.Length; i++)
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
        // Only x follows Enums.CenterPosition; y is pinned at 6.25.
        myTransform.position = new Vector2(Enums.CenterPosition.x, 6.25f);
        StartCoroutine(DelayShoot(standardMob));
    }
    IEnumerator DelayShoot(LivingEntity standardMob)
    {
        yield return new WaitForSeconds(0.15f);
        // If the caster died during the 0.15 s wait, despawn with no volley and no damage.
        if (!standardMob.isAlive)
        {
            GameManager.SetDespawn(myTransform);
            yield break;
        }
        for (int i = 0; i < spears.Length; i++)
        {
            // Copies i so each callback acts on its own spear rather than on the loop's final
            // index.
            int index = i;
            // Each spear appears and plays a sound once its random 0 to 0.25 s delay ends, and
            // hides when its 0.4 s move finishes.
            spears[i].DOLocalMoveX(localX[i] + 5, 0.4f)
                .SetEase(Ease.InBack)
                .SetDelay(Random.Range(0f, 0.25f))
                .OnStart(() =>
                {
                    spears[index].gameObject.SetActive(true);
                    SoundManager.Instance.DoSkillSound(5);
                })
                .OnComplete(() =>
                {
                    spears[index].gameObject.SetActive(false);
                });
        }
        yield return new WaitForSeconds(0.1f);
        SkillManager.Instance.SetSkillFlash(true);
        yield return new WaitForSeconds(0.25f);
        // Checked again because the caster can die in the 0.35 s since launch.
        if (standardMob.isAlive)
        {
            DoAttackAllByParticle(standardMob);
        }
        StartCoroutine(DelayDespawn());
    }
    IEnumerator DelayDespawn()
    {
        yield return new WaitForSeconds(1.5f);
        GameManager.SetDespawn(myTransform);
    }

    void DoAttackAllByParticle(LivingEntity standardMob)
    {
        // No damage is dealt outside an active fight.
        if (!FightManager.Instance.StartFight)
        {
            return;
        }

        // 스킬 데미지 계산
        float skillDamage = GameManager.ReturnSkillDamage(standardMob.CurrentDamage, 1.5f);

        // 보스들에게 데미지 넣기
        for (int i = FightManager.Instance.bossMobList.Count - 1; i >= 0 ; i--)
        {
            // 보스 데미지 넣기
            FightManager.Instance.bossMobList[i].TakeDamage(standardMob, skillDamage, 2);
            // 보스 타격 이펙트 생성
            ParticleManager.Instance.SpawnHitParticle(FightManager.Instance.bossMobList[i].HitStandard.position, 1);
        }
    }
}

using DG.Tweening;
using EZ_Pooling;

using UnityEngine;

/// <summary>
/// Fires a ranged unit's missile from its ShootPos at its target; the hit lands on arrival.
/// </summary>
public class MissileManager : MonoBehaviour
{
    public static MissileManager Instance;

    /// <summary>One missile prefab per race, by (int)MobType % 6.</summary>
    public Transform[] Missiles;

    /// <summary>Units per second.</summary>
    float spd = 15f;

    void Awake()
    {
        Instance = this;
    }

    public void SpawnMissile(LivingEntity caster, MobType type, float damage)
    {
        LivingEntity target = caster.targetMob;
        Vector3 endPos = target.HitStandard.position;
        Transform missile = EZ_PoolManager.Spawn(Missiles[(int)type % 6], caster.ShootPos.position, Quaternion.identity);

        GameManager.SetRot(missile, endPos);

        missile.DOMove(endPos, spd).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() =>
        {
            if (target.isAlive && FightManager.Instance.StartFight)
                target.TakeDamage(caster, damage, 1);

            GameManager.SetDespawn(missile);
        });
    }
}

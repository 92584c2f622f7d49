using UnityEngine;

/// <summary>
/// Base of the single-body skill effects; each shows and hides its own body, and the hits go
/// through here.
/// </summary>
public class ISkill : MonoBehaviour
{
    public Transform myTransform;
    public Transform myBody;

    public void Init()
    {
        myTransform = transform;
    }

    /// <summary>
    /// Hits the caster's target, if it is alive and the fight is on.
    /// </summary>
    public void AttackOne(LivingEntity caster, float damage)
    {
        if (caster.targetMob.isAlive && FightManager.Instance.StartFight)
            caster.targetMob.TakeDamage(caster, damage, 2);
    }

    public void DoAttackAll(LivingEntity caster, float damage)
    {
        if (!FightManager.Instance.StartFight)
            return;

        for (int i = FightManager.Instance.bossMobList.Count - 1; i >= 0; i--)
            FightManager.Instance.bossMobList[i].TakeDamage(caster, damage, 2);
    }
}

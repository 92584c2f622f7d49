/// <summary>
/// Lets callers deal damage from a LivingEntity with an int damage type code, and run Init again.
/// </summary>
public interface IDamageable
{
    void TakeDamage(LivingEntity hittedMob, float damage, int type);
    void Init(bool isReinit);
}

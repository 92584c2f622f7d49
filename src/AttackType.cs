/// <summary>
/// Three attack kinds with fixed values 0 to 2, Heal among them.
/// </summary>
public enum AttackType
{
    Melee = 0,
    Missile = 1,
    Heal = 2,
}

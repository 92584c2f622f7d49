/// <summary>
/// Six boss skill kinds with fixed values 0 to 5; NONE is 0, the enum's default.
/// </summary>
public enum BossSkillType
{
    NONE = 0,
    HEAL = 1,
    ATTACKALL = 2,
    AGGRO = 3,
    STURN = 4,
    ATTACKTHREE = 5,
}

/// <summary>
/// Four player skill kinds, 0 to 3: attack-all, heal and two buffs.
/// </summary>
public enum UserSkillType
{
    ATKALL = 0,
    HEAL = 1,
    BUFF_ATK = 2,
    BUFF_SPD = 3
}

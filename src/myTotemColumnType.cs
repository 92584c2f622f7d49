/// <summary>
/// Fifteen totem columns: three at 0 to 2, then an ATTACK and HP pair per color, so
/// UpgradeColumnType value c maps to 3 + 2c and 4 + 2c.
/// </summary>
public enum myTotemColumnType
{
    SUPPLY = 0,
    GOLD = 1,
    DIA = 2,
    RED_ATTACK = 3,
    RED_HP = 4,
    YELLOW_ATTACK = 5,
    YELLOW_HP = 6,
    GREEN_ATTACK = 7,
    GREEN_HP = 8,
    BROWN_ATTACK = 9,
    BROWN_HP = 10,
    PURPLE_ATTACK = 11,
    PURPLE_HP = 12,
    BLUE_ATTACK = 13,
    BLUE_HP = 14,
}

/// <summary>
/// Sixty mob kinds numbered 0 to 59 without gaps, grouped by letter tier in the order E, D, C, B,
/// A, S. Tiers E and S hold six entries each and D, C, B and A hold twelve, so each tier's first
/// value is a running total: LEVEL_C_1 is 6 + 12 = 18. MonsterRace, declared alongside, numbers
/// seven races 0 to 6 with BOSS last.
/// </summary>
public enum MobType
{
    LEVEL_E_1 = 0,
    LEVEL_E_2 = 1,
    LEVEL_E_3 = 2,
    LEVEL_E_4 = 3,
    LEVEL_E_5 = 4,
    LEVEL_E_6 = 5,

    LEVEL_D_1 = 6,
    LEVEL_D_2 = 7,
    LEVEL_D_3 = 8,
    LEVEL_D_4 = 9,
    LEVEL_D_5 = 10,
    LEVEL_D_6 = 11,
    LEVEL_D_7 = 12,
    LEVEL_D_8 = 13,
    LEVEL_D_9 = 14,
    LEVEL_D_10 = 15,
    LEVEL_D_11 = 16,
    LEVEL_D_12 = 17,

    LEVEL_C_1 = 18,
    LEVEL_C_2 = 19,
    LEVEL_C_3 = 20,
    LEVEL_C_4 = 21,
    LEVEL_C_5 = 22,
    LEVEL_C_6 = 23,
    LEVEL_C_7 = 24,
    LEVEL_C_8 = 25,
    LEVEL_C_9 = 26,
    LEVEL_C_10 = 27,
    LEVEL_C_11 = 28,
    LEVEL_C_12 = 29,

    LEVEL_B_1 = 30,
    LEVEL_B_2 = 31,
    LEVEL_B_3 = 32,
    LEVEL_B_4 = 33,
    LEVEL_B_5 = 34,
    LEVEL_B_6 = 35,
    LEVEL_B_7 = 36,
    LEVEL_B_8 = 37,
    LEVEL_B_9 = 38,
    LEVEL_B_10 = 39,
    LEVEL_B_11 = 40,
    LEVEL_B_12 = 41,

    LEVEL_A_1 = 42,
    LEVEL_A_2 = 43,
    LEVEL_A_3 = 44,
    LEVEL_A_4 = 45,
    LEVEL_A_5 = 46,
    LEVEL_A_6 = 47,
    LEVEL_A_7 = 48,
    LEVEL_A_8 = 49,
    LEVEL_A_9 = 50,
    LEVEL_A_10 = 51,
    LEVEL_A_11 = 52,
    LEVEL_A_12 = 53,

    LEVEL_S_1 = 54,
    LEVEL_S_2 = 55,
    LEVEL_S_3 = 56,
    LEVEL_S_4 = 57,
    LEVEL_S_5 = 58,
    LEVEL_S_6 = 59,
}

public enum MonsterRace
{
    HUMAN = 0,
    ANIMAL = 1,
    ELF = 2,
    FOREST = 3,
    DARK = 4,
    MACHINE = 5,
    BOSS = 6,
}

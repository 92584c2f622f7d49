/// <summary>
/// Three internal reward kinds, 0 to 2; GOLD is the zero default.
/// </summary>
internal enum RewardType
{
    GOLD = 0,
    DIA = 1,
    POTION = 2
}

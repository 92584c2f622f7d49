/// <summary>
/// Six purchasable item kinds, 0 to 5: one NOADS_DOUBLECOIN entry, then five DIA amounts.
/// </summary>
public enum InappItemTypes
{
    NOADS_DOUBLECOIN = 0,
    DIA_300 = 1,
    DIA_900 = 2,
    DIA_1500 = 3,
    DIA_3000 = 4,
    DIA_9000 = 5,
}

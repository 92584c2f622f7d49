/// <summary>
/// Seven values: NONE at 0, then A to F as 1 to 6.
/// </summary>
public enum SubPassiveType
{
    NONE,
    A,
    B,
    C,
    D,
    E,
    F
}

public enum PassiveType
{
    /// <summary>
    /// NONE is 0 and the default, so a passive's sprite and text index is its value - 1.
    /// </summary>
    NONE,
    A,
    B,
    C,
    D,
    E,
    F
}

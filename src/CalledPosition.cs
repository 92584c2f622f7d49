/// <summary>
/// Two values, 0 and 1; being internal keeps the enum inside its assembly.
/// </summary>
internal enum CalledPosition
{
    INGAME = 0,
    INAPP = 1,
}

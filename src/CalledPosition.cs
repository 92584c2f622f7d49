/// <summary>
/// Explicit values are kept fixed for int casts.
/// </summary>
internal enum Calledosition
{
    INGAME = 0,
    INAPP = 1,
}

/// <summary>
/// Two movement kinds, 0 and 1; Move is the zero default.
/// </summary>
public enum MoveType
{
    Move = 0,
    FLYING = 1,
}

/// <summary>
/// Six colored upgrade columns, 0 to 5, in the same color order myTotemColumnType uses.
/// </summary>
public enum UpgradeColumnType
{
    RED = 0,
    YELLOW = 1,
    GREEN = 2,
    BROWN = 3,
    PURPLE = 4,
    BLUE = 5
}

using UnityEngine;

/// <summary>
/// Shared field values, the race upgrade bonuses and the normal enemies' stats by stage.
/// </summary>
public static class Enums
{
    /// <summary>
    /// Between the two heads (x 3.5 and 9) and far below the field, so GameManager.GetMaxY tilts
    /// the lane's top only a little, about 5 to 5.5 across the field.
    /// </summary>
    public static Vector2 CenterPosition = new Vector2(6.25f, -40f);

    /// <summary>
    /// Indexed by race, red to blue; UpgradeManager writes 0.1 per level.
    /// </summary>
    public static float[] RACE_UPGRADE_DAMAGEBONUS = new float[6];
    public static float[] RACE_UPGRADE_HPBONUS = new float[6];

    /// <summary>
    /// Stage 0 gives 5, stage 10 gives 35.
    /// </summary>
    public static int returnNormalMobDamage(int stage)
    {
        return 5 + 3 * stage;
    }

    /// <summary>
    /// Grows 12 percent a stage: stage 0 gives 100, stage 10 gives 311.
    /// </summary>
    public static float returnNormalMobHp(int stage)
    {
        return Mathf.Round(100f * Mathf.Pow(1.12f, stage));
    }
}

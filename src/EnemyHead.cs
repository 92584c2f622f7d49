/// <summary>
/// The enemy side's head on the field, PlayerHead mirrored: its scene gives it a negative BarWidth, so
/// the HP-share marker runs from the bar's right end.
/// </summary>
public class EnemyHead : PlayerHead
{
}

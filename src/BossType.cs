/// <summary>
/// Nine boss kinds where TYPE_n has value n minus 1, so TYPE_1 is 0 and TYPE_9 is 8.
/// </summary>
public enum BossType
{
    TYPE_1 = 0,
    TYPE_2 = 1,
    TYPE_3 = 2,
    TYPE_4 = 3,
    TYPE_5 = 4,
    TYPE_6 = 5,
    TYPE_7 = 6,
    TYPE_8 = 7,    
    TYPE_9 = 8,    
}

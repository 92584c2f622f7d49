/// <summary>
/// No explicit values, so Gold is 0 and Dia is 1.
/// </summary>
public enum PurchaseType
{
    /// <summary>
    /// 구매시 필요 화폐 : 골드 
    /// </summary>
    Gold,

    /// <summary>
    /// 구매시 필요 화폐 : 다이아
    /// </summary>
    Dia
}

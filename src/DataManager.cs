using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The saved wallet (gold, diamonds, potions), the stages, the supply and the purchase flags. Load
/// runs first thing in UIManager.Awake, so every Start reads loaded values.
/// </summary>
public static class DataManager
{
    public static int GOLD;
    public static int Diamonds;
    public static int Potions;

    /// <summary>
    /// Not saved; FightManager resumes at MaxStage.
    /// </summary>
    public static int CurrentStage;
    public static int MaxStage;
    public static int MaxSupplyCount;

    public static bool NOADS;
    /// <summary>
    /// Doubles every gold gain.
    /// </summary>
    public static bool DOUBLECOIN;

    /// <summary>
    /// The units on the field.
    /// </summary>
    public static int CurrentSupplyCount
    {
        get { return MixManager.Instance.CurrentSpawnedMonster.Count; }
    }

    const string DB_Gold = "Gold";
    const string DB_Diamonds = "Diamonds";
    const string DB_Potions = "Potions";
    const string DB_MaxStage = "MaxStage";
    const string DB_MaxSupplyCount = "MaxSupplyCount";
    const string DB_NoAds = "NoAds";
    const string DB_DoubleCoin = "DoubleCoin";

    /// <summary>
    /// A new save starts with 5000 gold, no diamonds or potions, stage 0 and 10 supply.
    /// </summary>
    public static void Load()
    {
        GOLD = ObscuredPrefs.GetInt(DB_Gold, 5000);
        Diamonds = ObscuredPrefs.GetInt(DB_Diamonds, 0);
        Potions = ObscuredPrefs.GetInt(DB_Potions, 0);
        MaxStage = ObscuredPrefs.GetInt(DB_MaxStage, 0);
        CurrentStage = 0;
        MaxSupplyCount = ObscuredPrefs.GetInt(DB_MaxSupplyCount, 10);
        NOADS = ObscuredPrefs.GetBool(DB_NoAds, false);
        DOUBLECOIN = ObscuredPrefs.GetBool(DB_DoubleCoin, false);
    }

    public static void SetCoin(bool isAdd, int amount)
    {
        if (isAdd && DOUBLECOIN)
            amount *= 2;

        GOLD += isAdd ? amount : -amount;
        ObscuredPrefs.SetInt(DB_Gold, GOLD);
        UIManager.Instance.SetWalletTexts();
    }

    public static void SetDia(bool isAdd, int amount)
    {
        Diamonds += isAdd ? amount : -amount;
        ObscuredPrefs.SetInt(DB_Diamonds, Diamonds);
        UIManager.Instance.SetWalletTexts();
    }

    public static void SetPotion(bool isAdd, int amount)
    {
        Potions += isAdd ? amount : -amount;
        ObscuredPrefs.SetInt(DB_Potions, Potions);
        UIManager.Instance.SetWalletTexts();
    }

    public static void SaveMaxStage()
    {
        ObscuredPrefs.SetInt(DB_MaxStage, MaxStage);
    }

    public static void OnPurchaseNoAdsDoubleCoin()
    {
        NOADS = true;
        DOUBLECOIN = true;
        ObscuredPrefs.SetBool(DB_NoAds, true);
        ObscuredPrefs.SetBool(DB_DoubleCoin, true);
    }

    public static void OnPurchasePackage_2()
    {
        AddMaxSupply(5);
    }

    public static void OnPurchasePackage_3()
    {
        AddMaxSupply(10);
    }

    static void AddMaxSupply(int amount)
    {
        MaxSupplyCount += amount;
        ObscuredPrefs.SetInt(DB_MaxSupplyCount, MaxSupplyCount);
        DictionaryManager.Instance.SetSupplyText();
    }
}

/*
 * Per-race upgrade shop with six races: 0 Red, 1 Yellow, 2 Green, 3 Brown, 4 Purple, 5 Blue. Each
 * race has a level that sets its price and its damage and HP bonuses. Awake loads the levels from
 * ObscuredPrefs and subscribes to GameManager.OnRebirth, and Start then runs InitAll to derive
 * costs, write the bonus tables in Enums and fill each UpgradeColumn. A purchase raises one level,
 * saves it, refreshes that race and calls MixManager; a rebirth zeroes every level and refreshes
 * everything.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;


public class UpgradeManager : MonoBehaviour
{
    public static UpgradeManager Instance;

    public UpgradeColumn RedColumn;
    public UpgradeColumn YellowColumn;
    public UpgradeColumn GreenColumn;
    public UpgradeColumn BrownColumn;
    public UpgradeColumn PurpleColumn;
    public UpgradeColumn BlueColumn;
  
    /// <summary>
    /// Derived from CurrentRaceLevels and never saved; SetCostAll and each purchase recompute it.
    /// </summary>
    [HideInInspector] public int[] CurrentRaceCosts= new int [6];
    /// <summary>
    /// Stored per race under DB_RaceLevels plus the index, e.g. RaceLevels2 for Green.
    /// </summary>
    public int[] CurrentRaceLevels = new int [6];

    [Header("DB String")] string DB_RaceLevels = "RaceLevels";


    private void Awake()
    {
        Instance = this;
        GameManager.OnRebirth += OnRebirth;

        for (int i = 0; i < CurrentRaceCosts.Length; i++)
        {
            // A race with no saved key starts at level 0.
            CurrentRaceLevels[i] = ObscuredPrefs.HasKey(DB_RaceLevels + i)
                ? ObscuredPrefs.GetInt(DB_RaceLevels + i)
                : 0;
        }
    }

    void OnRebirth()
    {
        // Zeroes each level both in memory and in storage before InitAll, so costs fall back to
        // 1000 and bonuses to 0.
        for (int i = 0; i < CurrentRaceCosts.Length; i++)
        {
            CurrentRaceLevels[i] = 0;
            ObscuredPrefs.SetInt(DB_RaceLevels + i, 0);
        }

        InitAll();
        MixManager.Instance.SetAllDamageUpgrade();
    }


    void Start()
    {
        // Start runs after every Awake in the scene, so the loaded levels are already in place
        // when the columns are filled.
        InitAll();
    }

    void InitAll()
    {
        SetCostAll();

        for (int i = 0; i < CurrentRaceCosts.Length; i++)
        {
            SetRaceUpgrades(i);
    
            // The index maps to a column in the same 0 to 5 order that OnPurchaseRaceUpgrades and
            // DoUpgradeAnimation use.
            switch (i)
            {
                case 0:
                    SetRedUpgrade();
                    break;

                case 1:
                    SetYellowUpgrade();
                    break;

                case 2:
                    SetGreenUpgrade();

                    break;

                case 3:
                    SetBrownUpgrade();

                    break;

                case 4:
                    SetPurpleUpgrade();

                    break;

                case 5:
                    SetBlueUpgrade();

                    break;
            }
        }     
    }

    void SetCostAll()
    {
        for (int i = 0; i < CurrentRaceLevels.Length; i++)
        {
            // Price grows by 1000 per level: level 0 costs 1000 and level 3 costs 4000.
            CurrentRaceCosts[i] = 1000 + 1000 * CurrentRaceLevels[i];
        }
    }

    void SetRaceUpgrades(int index)
    {
        // Both bonuses grow by 0.1 per level, e.g. level 3 writes 0.3 into each Enums table.
        float dmgPercent = 0.1f * CurrentRaceLevels[index];
        float hpPercent = 0.1f * CurrentRaceLevels[index];

        Enums.RACE_UPGRADE_DAMAGEBONUS[index] = dmgPercent;
        Enums.RACE_UPGRADE_HPBONUS[index] = hpPercent;
    }

    public void OnPurchaseRaceUpgrades(int index)
    {
        // Purchases are refused until the tutorial is complete.
        if (!TutorialManager.Instance.CompleteTutorial)
        {
            Debug.Log("Should Complete Tutorial");

            return;
        }

        // Not enough gold plays the denial feedback and changes nothing else.
        if (DataManager.GOLD < CurrentRaceCosts[index])
        {
            UIManager.Instance.CoinDenied();
            return;
        }


        SoundManager.Instance.OnUpgradeSuccess();
        SoundManager.Instance.UI_Button();
        // SetCoin receives the price from before the level rises, so a race at level 2 pays 3000
        // and its next price becomes 4000.
        DataManager.SetCoin(false, CurrentRaceCosts[index]);
        CurrentRaceLevels[index]++;

        CurrentRaceCosts[index] = 1000 + 1000 * CurrentRaceLevels[index];
        // Saved right away, so the new level survives a restart.
        ObscuredPrefs.SetInt(DB_RaceLevels + index, CurrentRaceLevels[index]);

        SetRaceUpgrades(index);
        DoUpgradeAnimation(index);

        switch (index)
        {
            case 0:
                SetRedUpgrade();
                break;

            case 1:
                SetYellowUpgrade();
                break;

            case 2:
                SetGreenUpgrade();
                break;

            case 3:
                SetBrownUpgrade();
                break;

            case 4:
                SetPurpleUpgrade();
                break;

            case 5:
                SetBlueUpgrade();
                break;
        }

        // Called last, once the Enums bonus tables hold the new level.
        MixManager.Instance.SetAllDamageUpgrade();
    }

    void SetRedUpgrade()
    {
        RedColumn.Init(CurrentRaceLevels[0], CurrentRaceCosts[0]);
    }

    void SetYellowUpgrade()
    {
        YellowColumn.Init(CurrentRaceLevels[1], CurrentRaceCosts[1]);
    }

    void SetGreenUpgrade()
    {
        GreenColumn.Init(CurrentRaceLevels[2], CurrentRaceCosts[2]);
    }

    void SetBrownUpgrade()
    {
        BrownColumn.Init(CurrentRaceLevels[3], CurrentRaceCosts[3]);
    }

    void SetPurpleUpgrade()
    {
        PurpleColumn.Init(CurrentRaceLevels[4], CurrentRaceCosts[4]);
    }

    void SetBlueUpgrade()
    {
        BlueColumn.Init(CurrentRaceLevels[5], CurrentRaceCosts[5]);
    }

    public void DoUpgradeAnimation(int index)
    {
        switch (index)
        {
            case 0:
                RedColumn.DoAnimation();
                break;

            case 1:
                YellowColumn.DoAnimation();
                break;

            case 2:
                GreenColumn.DoAnimation();
                break;

            case 3:
                BrownColumn.DoAnimation();
                break;

            case 4:
                PurpleColumn.DoAnimation();
                break;

            case 5:
                BlueColumn.DoAnimation();
                break;
        }
    }
}

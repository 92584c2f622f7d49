using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rebirth pays diamonds for the stages reached, sends the player back to stage 0 and raises
/// GameManager.OnRebirth, which resets the race upgrades and restarts the fight.
/// </summary>
public class RebirthManager : MonoBehaviour
{
    public static RebirthManager Instance;

    public Text MainPanelCostText;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        SetMainPanelCostText();
    }

    /// <summary>
    /// Ten diamonds for each stage of MaxStage.
    /// </summary>
    int ReturnRebirthReward()
    {
        return DataManager.MaxStage * 10;
    }

    public void SetMainPanelCostText()
    {
        MainPanelCostText.text = ReturnRebirthReward().ToString();
    }

    public void DoRebirth()
    {
        DataManager.SetDia(true, ReturnRebirthReward());
        DataManager.MaxStage = 0;
        DataManager.CurrentStage = 0;
        DataManager.SaveMaxStage();
        SetMainPanelCostText();

        GameManager.OnRebirth();
    }
}

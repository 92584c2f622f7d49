using DG.Tweening;
using UnityEngine;

/// <summary>
/// Counts UIManager's gold text up or down to DataManager.GOLD instead of jumping to it.
/// </summary>
public class CoinAnimationManager : MonoBehaviour
{
    public static CoinAnimationManager Instance;

    float CurrentShownGold;

    private void Awake()
    {
        Instance = this;
    }

    public void DoCount()
    {
        this.DOKill();
        DOTween.To(() => CurrentShownGold, x => {
            CurrentShownGold = x;
            SetGoldText();
        }, DataManager.GOLD, 0.5f).SetTarget(this);
    }

    /// <summary>
    /// Ends a running count at once and shows the current gold.
    /// </summary>
    public void SetInstanceGet()
    {
        this.DOKill();
        CurrentShownGold = DataManager.GOLD;
        SetGoldText();
    }

    void SetGoldText()
    {
        UIManager.Instance.GoldText.text = Mathf.RoundToInt(CurrentShownGold).ToString();
    }
}

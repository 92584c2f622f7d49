using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One race's row in the upgrade list: its level and the price of the next level.
/// </summary>
public class UpgradeColumn : MonoBehaviour
{
    public Text LevelText;
    public Text CostText;

    public void Init(int level, int cost)
    {
        LevelText.text = string.Format("Lv.{0}", level);
        CostText.text = cost.ToString();
    }

    public void DoAnimation()
    {
        transform.DOKill();
        transform.localScale = Vector3.one;
        transform.DOScale(Vector3.one * 1.1f, 0.1f).SetLoops(2, LoopType.Yoyo);
    }
}

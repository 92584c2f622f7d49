using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the wallet counters and the stage, flashes a counter when a purchase is refused and
/// slides the main panel away while the shop is open.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    /// <summary>
    /// Counted up by CoinAnimationManager; the supply text is DictionaryManager's.
    /// </summary>
    public Text GoldText;
    public Text DiaText;
    public Text PotionText;
    public Text StageText;
    public GameObject BossLabel;
    public RectTransform MainPanel;
    public NoticeBox NoticeBox;

    float MainPanelEnableY;
    float MainPanelDisableY = -1500.0f;

    private void Awake()
    {
        // Loaded before any Start reads the data.
        DataManager.Load();
        Instance = this;
        MainPanelEnableY = MainPanel.anchoredPosition.y;
    }

    void Start()
    {
        CoinAnimationManager.Instance.SetInstanceGet();
        DiaText.text = DataManager.Diamonds.ToString();
        PotionText.text = DataManager.Potions.ToString();
    }

    /// <summary>
    /// Gold counts up to its new value; diamonds and potions change at once.
    /// </summary>
    public void SetWalletTexts()
    {
        CoinAnimationManager.Instance.DoCount();
        DiaText.text = DataManager.Diamonds.ToString();
        PotionText.text = DataManager.Potions.ToString();
    }

    public void SetStageText()
    {
        StageText.text = string.Format("STAGE {0}", DataManager.CurrentStage + 1);
    }

    public void SetBossText(bool tru)
    {
        BossLabel.SetActive(tru);
    }

    public void CoinDenied()
    {
        SoundManager.Instance.UI_Button();
        DoFlash(GoldText, Color.red);
    }

    public void DiaDenied()
    {
        SoundManager.Instance.UI_Button();
        DoFlash(DiaText, Color.red);
    }

    public void SupplyDenied(Color col)
    {
        SoundManager.Instance.UI_Button();
        DoFlash(DictionaryManager.Instance.SupplyText, col);
    }

    void DoFlash(Graphic target, Color col)
    {
        target.DOKill();
        target.color = col;
        target.DOColor(Color.white, 0.5f);
    }

    public void DoPanelUp()
    {
        MainPanel.DOKill();
        MainPanel.DOAnchorPosY(MainPanelDisableY, 0.3f).SetEase(Ease.InSine);
    }

    public void DoPanelDown()
    {
        MainPanel.DOKill();
        MainPanel.DOAnchorPosY(MainPanelEnableY, 0.3f).SetEase(Ease.OutSine);
    }
}

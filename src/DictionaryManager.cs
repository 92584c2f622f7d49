using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows how many units are on the field against the supply limit.
/// </summary>
public class DictionaryManager : MonoBehaviour
{
    public static DictionaryManager Instance;

    public Text SupplyText;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        SetSupplyText();
    }

    public void SetSupplyText()
    {
        SupplyText.text = string.Format("{0} / {1}", DataManager.CurrentSupplyCount, DataManager.MaxSupplyCount);
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The information panel's sell button with its price.
/// </summary>
public class SellTap : MonoBehaviour
{
    public Text CostText;

    public void SetSelltap(bool tru, int cost)
    {
        gameObject.SetActive(tru);
        CostText.text = cost.ToString();
    }
}

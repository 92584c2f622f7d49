using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lays out one grid box for each unit type on the field, with its count. Dropping a box onto a
/// box of the same type merges two of those units.
/// </summary>
public class MixDragHandler : MonoBehaviour
{

    public static MixDragHandler Instance;

    /// <summary>
    /// A UI box with a child Text named "Count"; each copy is named after its MobType.
    /// </summary>
    public Transform GridBoxPrefab;

    public Transform GridParent;

    const int Columns = 6;
    const float Spacing = 120f;



    void Awake()
    {
        Instance = this;
    }

    public void SpawnGridBoxes()
    {
        for (int i = GridParent.childCount - 1; i >= 0; i--)
            Destroy(GridParent.GetChild(i).gameObject);

        int slot = 0;
        for (int type = 0; type < MixManager.Instance.MobCounts.Length; type++)
        {
            if (MixManager.Instance.MobCounts[type] < 1)
                continue;

            Transform box = Instantiate(GridBoxPrefab, GridParent);
            box.name = type.ToString();
            box.GetComponent<RectTransform>().anchoredPosition = new Vector2(slot % Columns, -(slot / Columns)) * Spacing;
            box.Find("Count").GetComponent<Text>().text = MixManager.Instance.MobCounts[type].ToString();
            slot++;
        }
    }

    /// <summary>
    /// A box of dragType dropped onto a box of dropType. Only the same type merges.
    /// </summary>
    public void OnDropBox(int dragType, int dropType)
    {
        if (dragType != dropType)
            return;

        MixManager.Instance.MixMobs(dragType);
    }

}

using UnityEngine;

/// <summary>
/// The player side's head on the field. FightManager moves myTransform; SetX places the HP-share
/// marker along the bar from its left end (from its right end with a negative BarWidth).
/// </summary>
public class PlayerHead : MonoBehaviour
{
    [HideInInspector] public Transform myTransform;

    public RectTransform HPMarker;
    public float BarWidth = 400.0f;

    private void Awake()
    {
        myTransform = transform;
    }

    /// <summary>
    /// ratio is the units' share of both sides' health; it is NaN when both are empty.
    /// </summary>
    public void SetX(float ratio)
    {
        if (float.IsNaN(ratio)) return;
        HPMarker.anchoredPosition = new Vector2(BarWidth * ratio, HPMarker.anchoredPosition.y);
    }
}

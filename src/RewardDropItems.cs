using UnityEngine;

/// <summary>
/// One reward icon that ADManager drops with physics when a reward is paid.
/// </summary>
public class RewardDropItems : MonoBehaviour
{
    [HideInInspector] public RectTransform myRect;
    [HideInInspector] public Rigidbody2D myRig;

    private void Awake()
    {
        myRect = GetComponent<RectTransform>();
        myRig = GetComponent<Rigidbody2D>();
    }
}

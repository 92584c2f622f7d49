using UnityEngine;

/// <summary>
/// The overlay shown while an ad or a purchase is pending.
/// </summary>
public class LoadingPanel : MonoBehaviour
{
    public static LoadingPanel Instance;

    public GameObject LoadingObj;

    private void Awake()
    {
        Instance = this;
        SetDisable();
    }

    public void SetEnable()
    {
        LoadingObj.SetActive(true);
    }

    public void SetDisable()
    {
        LoadingObj.SetActive(false);
    }
}

/*
 * Applies device settings on Awake and caches the main canvas size in static fields on Start,
 * where it also calls the ad display unless DataManager.NOADS is set. Its static helpers serve
 * other scripts: pool despawning, facing a target, rounding skill damage, sending analytics
 * events, and a Y band whose top drops as an object's angle to Enums.CenterPosition grows.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static CurrentPopupBox CurrentPopupBox;
    public static UnityEngine.Events.UnityAction OnResetFight;
    public static UnityEngine.Events.UnityAction OnRebirth;
    public Transform PoolManager;
    public RectTransform mainCanvas;
    public static  float  CanvasWidth;
    public static float CanvasHeight;

    private void Awake() {
        DeviceSetting();
    }

    private void Start() {
        CanvasWidth = mainCanvas.sizeDelta.x;
        CanvasHeight = mainCanvas.sizeDelta.y;

        if (!DataManager.NOADS) {
            Percent.CrossPromotion.showAds ();
        }
        
    }

    private void DeviceSetting()
    {
        // vSyncCount must be 0 for targetFrameRate to take effect.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
        Input.multiTouchEnabled = false;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        SetScreenResolutionAndroid();
        Application.backgroundLoadingPriority = ThreadPriority.Low;
    }

    public static void SetScreenResolutionAndroid()
    {
        int width = Screen.width;
        // 2K 이상인경우
        if (width >= 1440)
        {
            // A width of 1440 or more halves both dimensions, so 1440x2960 becomes 720x1480, in
            // full screen.
            Screen.SetResolution(Screen.width / 2, Screen.height / 2, true);
        }
    }

    public static void SetDespawn(Transform tp) {
        EZ_Pooling.EZ_PoolManager.Despawn(tp);
    }

    static float GetAngle(Vector2 a, Vector2 b) {
        float vectorX = a.x - b.x;
        float vectorY = a.y - b.y;
        float angle = (Mathf.Atan(vectorX / vectorY)) * Mathf.Rad2Deg;
        return -angle;
    }

    public static float GetMaxY(Vector2 myPosition) {
        // Atan keeps the angle within ±90 degrees, so diff runs from 0 up to 10 and the result
        // from 5.5 down toward -4.5; an angle of 45 gives 5.5 - 5 = 0.5.
        float diff = GetAngle(myPosition, Enums.CenterPosition) / 9;
        if (diff < 0)
            diff = Mathf.Abs(diff);
        return (5.5f - diff);
    }

    public static float GetMinY(Vector2 myPosition) {
        return GetMaxY(myPosition) - 2.25f;
    }

    /// <summary>
    /// For a positive divideCount this counts whole divisions by repeated subtraction, like count /
    /// divideCount: 7 and 3 give 2, and a negative count gives 0.
    /// </summary>
    public static int returnDivideIndex(int count, int divideCount) {
        int tempCount = count;
        int i = 0;
        while (tempCount >= divideCount) {
            tempCount -= divideCount;
            ++i;
        }
        return i;
    }

    public static float GetCurrentY(Transform tp,float yPercent) {
        // A yPercent of 0 gives the GetMaxY value, 1 gives GetMinY (2.25 lower), and 0.5 lands
        // midway.
        return GetMaxY(tp.position) - (2.25f*yPercent);
    }

    public static void SetRot(Transform standardPos, Vector3 targetPos) {
        standardPos.up = targetPos - new Vector3 (standardPos.position.x, standardPos.position.y, 0.0f);
    }

    public static float ReturnSkillDamage(float currentDamage, float pow) {
        // Mathf.Round sends halves to the even integer: 10 * 1.25 = 12.5 returns 12.
        return Mathf.Round(currentDamage * pow);
    }

    public static void sendAnalyticsLog(string category , string action  , string label)
    {
        EventHitBuilder builder = new EventHitBuilder();
        builder.SetEventCategory(category);
        builder.SetEventAction(action);
        builder.SetEventLabel(label);
        builder.SetEventValue(1);
        GoogleAnalyticsV4.getInstance().LogEvent(builder);
    }

}

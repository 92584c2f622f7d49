// Plain stand-in for the ironSource ads SDK: no network; a rewarded video "plays" within one frame.
using System;
using System.Collections;
using UnityEngine;

public class IronSource
{
    public static IronSource Agent { get; } = new IronSource();

    bool initialized;

    public void setUserId(string userId) { }
    public void init(string appKey, params string[] adUnits) { initialized = true; }
    public void shouldTrackNetworkState(bool track) { }
    public void validateIntegration() { }
    public void setAdaptersDebug(bool enabled) { }
    public void onApplicationPause(bool pause) { }
    public void showRewardedVideo() => IronSourceEvents.ShowVideo(initialized);
}

public static class IronSourceEvents
{
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action onRewardedVideoAdEndedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;

    class Player : MonoBehaviour { }
    static Player player;

    internal static void ShowVideo(bool ready)
    {
        if (!ready)
        {
            Raise(ref onRewardedVideoAdShowFailedEvent, h => h(new IronSourceError()));
            return;
        }
        Raise(ref onRewardedVideoAdOpenedEvent, h => h());
        if (player == null) player = new GameObject("[IronSource]").AddComponent<Player>();
        player.StartCoroutine(Play());
    }

    // A plain next-frame wait, so it also ends while the game has set timeScale to 0.
    static IEnumerator Play()
    {
        yield return null;
        Debug.Log("ironSource stand-in: the rewarded video played");
        Raise(ref onRewardedVideoAdRewardedEvent, h => h(new IronSourcePlacement()));
        Raise(ref onRewardedVideoAdEndedEvent, h => h());
        Raise(ref onRewardedVideoAdClosedEvent, h => h());
    }

    // Handlers of destroyed objects (an engine reset) are dropped; a throwing handler is logged and the rest still run.
    static void Raise<T>(ref T ev, Action<T> call) where T : Delegate
    {
        if (ev == null) return;
        foreach (T h in ev.GetInvocationList())
        {
            if (h.Target is UnityEngine.Object o && o == null) { ev = (T)Delegate.Remove(ev, h); continue; }
            try { call(h); } catch (Exception e) { Debug.LogException(e); }
        }
    }
}

public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedvideo";
    public const string INTERSTITIAL = "interstitial";
    public const string BANNER = "banner";
}

public class IronSourcePlacement { }

public class IronSourceError { }

namespace IronSourceJSON
{
    // The SDK's JSON helper; only its namespace is used.
    public static class Json { }
}

/*
 * Tracking event kinds, plus a listener interface whose callback takes an argument of any type.
 */
namespace Percent.Event
{
	public enum TrackerEventType
	{
		IN_APP_PURCHASE,
		SEE_ADS_INTERSTITIAL,
		SEE_ADS_REWARD
	}

	public interface ITrackingEventListener
	{
		void onTriggerTrackingEvent<T>(T arg);
	}
}

/*
 * Badge record of a game id, icon URL and store URL, with assembly-internal fields.
 */
namespace Percent.Badge
{
	public struct BadgeData
	{
		internal int gameId;
		internal string iconUrl;
		internal string storeUrl;
	}
}

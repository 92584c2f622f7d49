/*
 * Cross-promotion record of game id, resource URLs, store URL, rId and PromotionType, with a
 * layout Mode and promotion kinds.
 */
using UnityEngine;

namespace Percent
{
	public struct CrossPromotionData
	{
		internal int gameId;
		internal string[] resourceUrl;
		internal string storeUrl;
		internal int rId;
		internal PromotionType type;
	}

	public enum Mode
	{
		VERTICAL,
		HORIZONTAL
	}

	public enum PromotionType
	{
		IMAGE,
		SLIDE,
		VIDEO,
		PLAYABLE,
		BADGE
	}
}

/*
 * Banner position and size codes for IronSource ads, both numbered from 1, with one size marked
 * obsolete.
 */
using System;

public enum IronSourceBannerPosition
{
	TOP = 1,
	BOTTOM
}

public enum IronSourceBannerSize
{
	BANNER = 1,
	LARGE_BANNER,
	RECTANGLE_BANNER,
	[Obsolete]
	TABLET_BANNER,
	SMART_BANNER
}

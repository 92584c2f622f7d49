/*
 * Internal vertical or horizontal choice, a distinct type from Unity's ScreenOrientation of the
 * same name.
 */
namespace Percent.View
{
	internal enum ScreenOrientation
	{
		VERTICAL,
		HORIZONTAL
	}
}

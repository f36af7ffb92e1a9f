/*
 * Lists the screen anchors where a banner can be placed.
 */
#region


#endregion

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}

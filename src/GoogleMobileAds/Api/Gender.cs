/*
 * Gender values, with Unknown first so it is the default value.
 */
#region


#endregion

namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}

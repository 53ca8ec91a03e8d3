/*
 * Maps the player's Application.platform onto the plugin's own Platforms values, and every
 * platform other than Android, iPhone and Windows Phone 8 falls to Other. GetPlatformName gives
 * that value's member name, such as "iOS".
 */
using UnityEngine;

namespace PromoPlugin
{
    public enum Platforms
    {
        Android,
        iOS,
        WP8,
        Other
    }

    public static class ServiceUtils
    {
        public static Platforms GetPlatform()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return Platforms.Android;
                case RuntimePlatform.IPhonePlayer:
                    return Platforms.iOS;
                case RuntimePlatform.WP8Player:
                    return Platforms.WP8;
                default:
                    return Platforms.Other;
            }
        }

        public static string GetPlatformName()
        {
            return GetPlatform().ToString();
        }
    }
}

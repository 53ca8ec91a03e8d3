using System;
using UnityEngine;

namespace OBTAVEL
{
    public static class Utils
    {
        /// <summary> Throws on a name that is not a member of T. </summary>
        public static T ToEnum<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value);
        }

        public static bool IsMobilePlatform()
        {
            return Application.isMobilePlatform;
        }
    }
}

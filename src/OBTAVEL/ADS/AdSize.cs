using UnityEngine;

namespace OBTAVEL.ADS
{
    /// <summary> A banner size in dp. The predefined sizes are single instances, compared by reference. </summary>
    public class AdSize
    {
        public readonly int width;
        public readonly int height;

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public static AdSize Standard_banner_320x50 { get; } = new AdSize(320, 50);

        /// <summary> Spans the screen's width; AdUtils works out its height. </summary>
        public static AdSize Smart_banner { get; } = new AdSize(320, 50);

        public Vector2 ToVector2()
        {
            return new Vector2(width, height);
        }

        public override string ToString()
        {
            return this == Smart_banner ? "Smart_banner" : width + "x" + height;
        }
    }
}

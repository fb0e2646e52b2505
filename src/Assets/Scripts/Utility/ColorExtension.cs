using UnityEngine;

namespace Assets.Scripts.Utility
{
    /// <summary>
    /// Provide wrapper method to the Color class.
    /// </summary>
    public class ColorExtension
    {
        /// <summary>
        /// Maps 0–255 to 0–1 without clamping, with alpha 1. For example, 255 gives 1 and 51 gives
        /// 0.2.
        /// </summary>
        public static Color CreateFromINT(int R, int G, int B)
        {
            float floatR = R / 255f, floatG = G / 255f, floatB = B / 255f;

            return new Color(floatR, floatG, floatB);
        }
    }
}

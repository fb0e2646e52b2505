/*
 * ChangeY adds deltaY to the caller's vector in place, through ref.
 */
using UnityEngine;

namespace Assets.Scripts.Utility
{
    public static class Vector3Extension
    {
        public static void ChangeY(ref this Vector3 v, float deltaY)
        {
            v.y += deltaY;
        }
    }
}

/*
 * Holds four tap rectangles, two for each side system, behind a static instance set in Awake.
 * Callers use it to pick the left or right rectangle for a given system.
 */
using UnityEngine;

namespace Assets.Scripts.Effects
{
    public class TapRectangleManager : MonoBehaviour
    {
        public GameObject Rectangle1;
        public GameObject Rectangle2;
        public GameObject Rectangle3;
        public GameObject Rectangle4;

        private static TapRectangleManager instance;

        private void Awake()
        {
            instance = this;
        }

        public static TapRectangleManager GetInstance()
        {
            return instance;
        }
        
        public GameObject GetLeftRectangle(bool isSystemLeft)
        {
            // The left system owns Rectangle1 and Rectangle2, and the other system owns Rectangle3
            // and Rectangle4.
            return isSystemLeft ? Rectangle1 : Rectangle3;
        }

        public GameObject GetRightRectangle(bool isSystemLeft)
        {
            return isSystemLeft ? Rectangle2 : Rectangle4;
        }
    }
}

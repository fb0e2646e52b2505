/*
 * Moves the mask to XOffset and ActualBar by the opposite local offset, keeping a child bar fixed
 * while the mask slides.
 */
using Assets.Scripts.GameSettings;
using UnityEngine;

namespace Assets.Scripts.UI
{
    public class ProgressBarMask : MonoBehaviour
    {
        public GameObject ActualBar;

        public void MoveMaskOnlyTo(float XOffset)
        {
            transform.localPosition = new Vector3(XOffset, 0);
            ActualBar.transform.localPosition = new Vector3(-XOffset, 0);
        }
    }
}

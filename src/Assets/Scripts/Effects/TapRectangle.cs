using Assets.Scripts.GameSettings;
using UnityEngine;

namespace Assets.Scripts.Effects
{
    public class TapRectangle : MonoBehaviour
    {
        private float Duration;

        /// <summary>
        /// Only restarts the timer and does not activate the object.
        /// </summary>
        public void Activate()
        {
            Duration = GeneralSettings.Effects.TapRectangleVisibleDuration;
        }

        public void Update()
        {
            Duration -= Time.deltaTime;
            // Hidden rather than destroyed, so the same rectangle can be shown again.
            if (Duration <= 0)
            {
                gameObject.SetActive(false);
            }
        }
    }
}

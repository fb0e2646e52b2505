/*
 * Shows a tap highlight for a configured time. Activate resets the countdown, and each frame the
 * object deactivates itself once the countdown runs out; Activate does not enable the object.
 */
using Assets.Scripts.GameSettings;
using UnityEngine;

namespace Assets.Scripts.Effects
{
    public class TapRectangle : MonoBehaviour
    {
        private float timeLeft;

        public void Activate()
        {
            timeLeft = GeneralSettings.Effects.TapRectangleVisibleDuration;
        }

        public void Update()
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0)
            {
                gameObject.SetActive(false);
            }
        }
    }
}

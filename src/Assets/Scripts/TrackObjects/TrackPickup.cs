using Assets.Scripts.Effects;
using Assets.Scripts.GameSettings;
using UnityEngine;

namespace Assets.Scripts.TrackObjects
{
    /// <summary>
    /// A collectable entity on the track. Each pickup applies its own effect on collision, then
    /// calls AfterCollision.
    /// </summary>
    public abstract class TrackPickup : TrackEntity
    {
        /// <summary>
        /// Hides the collected pickup and shakes the camera.
        /// </summary>
        protected void AfterCollision()
        {
            this.gameObject.SetActive(false);
            Camera.main.GetComponent<VerticleDecayingShaking>().StartShaking(GeneralSettings.Effects.PickUpShakeAmplitude, GeneralSettings.Effects.PickUpShakeDuration);
        }
    }
}

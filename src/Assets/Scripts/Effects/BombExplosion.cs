/*
 * Grows an explosion object uniformly each frame at the configured expansion rate and destroys it
 * once its scale would pass the configured radius. SetOrigin only places the object, and growth
 * starts from whatever scale it already has.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.GameSettings;

namespace Assets.Scripts.Effects
{
    public class BombExplosion : MonoBehaviour
    {
        private static float explosionRadius = GeneralSettings.PickupCosmetics.BombExplosionRadius;
        private static float explosionExpansionRate = GeneralSettings.PickupCosmetics.BombExplosionExpansionRate;

        public void SetOrigin(Vector3 origin)
        {
            this.transform.position = origin;
        }

        private void Update()
        {
            float expansionBuildUp = explosionExpansionRate * Time.deltaTime;
            // Only the x scale is read, and all three axes are then set to the same value, which
            // keeps the object uniform.
            float newScale = transform.localScale.x + expansionBuildUp;
            // On the frame that would overshoot the radius, the object is destroyed instead of
            // being drawn at that size.
            if (newScale > explosionRadius)
            {
                Destroy(this.gameObject);
            }
            else
            {
                this.transform.localScale = new Vector3(newScale, newScale, newScale);
            }
        }
    }
}

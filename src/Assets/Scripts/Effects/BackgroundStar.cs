/*
 * Moves a background star sprite at a fixed velocity each frame and destroys it once it leaves a
 * horizontal band or drops below a vertical limit. Awake builds an angle window centred on 270
 * degrees, which points straight down, from DegreeOffset. SetSizeModifier must be called after
 * Awake to scale the star and give it a velocity. Until then the velocity is zero and the star
 * does not move.
 */
using Assets.Scripts.Utility;
using System;
using UnityEngine;

namespace Assets.Scripts.Effects
{
    public class BackgroundStar : MonoBehaviour
    {
        public int DegreeOffset;
        public int XBoundry;
        public int YBoundry;

        private Vector3 velocity;
        private SpriteRenderer spriteRenderer;
        private int minDegree;
        private int maxDegree;

        private void Awake()
        {
            spriteRenderer = this.GetComponent<SpriteRenderer>();
            // With a DegreeOffset of 20, for example, the window is 250 to 290 degrees, so stars
            // head downward with up to 20 degrees of sideways drift.
            minDegree = 270 - DegreeOffset;
            maxDegree = 270 + DegreeOffset;
        }

        private void Update()
        {
            Vector3 localPosition = transform.localPosition;
            // YBoundry is compared as given rather than negated, so a star is removed once its
            // local y falls under that value.
            if ((localPosition.x < -1 * XBoundry || localPosition.x > XBoundry || localPosition.y < YBoundry))
            {
                Destroy(gameObject);
            }
            else
            {
                transform.localPosition = localPosition + velocity * Time.deltaTime;
                // Visibility follows the shared background flag every frame, so hidden stars keep
                // moving and are still destroyed at the bounds.
                spriteRenderer.enabled = BackgroundManager.GetInstance().IsStarActive;
            }
        }

        public void SetSizeModifier(float sizeModifier)
        {
            this.transform.localScale *= sizeModifier;
            int angle = GlobalRandom.GetNextRandomNumber(minDegree, maxDegree);

            // This converts degrees to radians. For example, 270 gives 1.5π, whose cosine is 0 and
            // sine is -1, a unit direction pointing straight down.
            double radianAngle = (angle / 180f) * Math.PI;

            double velocityXComponent = Math.Cos(radianAngle);
            double velocityYComponent = Math.Sin(radianAngle);

            // Speed is scaled by the same modifier as size, so bigger stars also travel faster.
            velocity = new Vector3((float)velocityXComponent, (float)velocityYComponent) * GameSettings.GeneralSettings.UI.BackgroundStarBaseVelocity * sizeModifier;
        }
    }
}

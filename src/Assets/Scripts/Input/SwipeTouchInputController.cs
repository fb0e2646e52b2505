/*
 * Turns horizontal finger swipes inside one side's screen strip into track rotation requests.
 * Update must run each frame before GetCurrentTrackRotationState: it clears the previous frame's
 * flags, counts down per-direction cooldowns, picks the first touch inside the strip and sets at
 * most one flag from that touch's horizontal movement.
 */
namespace Assets.Scripts.Input
{
    using System;
    using GameSettings;
    using UnityEngine;

    public class SwipeTouchInputController : IInputController
    {
        /// <summary>
        /// The strip is read once at construction, so a later resize or scene change does not move
        /// it.
        /// </summary>
        private int leftBoundary;
        private int rightBoundary;
        private bool isTurningLeft;
        private bool isTurningRight;
        private float remainingCooldownLeft;
        private float remainingCooldownRight;

        public SwipeTouchInputController(bool isSystemLeft)
        {
            this.leftBoundary = GeneralSettings.Controls.GetLeftScreenBoundary(isSystemLeft);
            this.rightBoundary = GeneralSettings.Controls.GetRightScreenBoundary(isSystemLeft);
            this.remainingCooldownLeft = 0;
            this.remainingCooldownRight = 0;
        }

        public PossibleHorizontalRotations GetCurrentTrackRotationState()
        {
            // The mapping is crossed: a leftward swipe sets isTurningLeft and reports Right, and a
            // rightward swipe reports Left.
            if (this.isTurningLeft)
            {
                return PossibleHorizontalRotations.Right;
            }
               
            if (this.isTurningRight)
            {
                return PossibleHorizontalRotations.Left;
            }
                
            return PossibleHorizontalRotations.None;
        }

        public void Update()
        {
            this.isTurningLeft = false;
            this.isTurningRight = false;

            if (this.remainingCooldownLeft > 0)
            {
                this.remainingCooldownLeft -= Time.deltaTime;
            }

            if (this.remainingCooldownRight > 0)
            {
                this.remainingCooldownRight -= Time.deltaTime;
            }

            Touch? singleTouch = null;

            // Only the first touch inside the strip counts, so a second finger on the same side is
            // ignored.
            foreach (Touch touch in Input.touches)
            {
                float x = touch.position.x;

                if (x < this.leftBoundary || x > this.rightBoundary)
                {
                    continue;
                }

                singleTouch = touch;
                break;
            }

            if (singleTouch == null)
            {
                return;
            }

            // Lifting the finger clears both cooldowns, and movement in that final frame can still
            // register below.
            if (singleTouch.Value.phase == TouchPhase.Ended)
            {
                this.remainingCooldownLeft = 0;
                this.remainingCooldownRight = 0;
            }

            float swipeDistance = singleTouch.Value.deltaPosition.x;

            if (Math.Abs(swipeDistance) < GeneralSettings.Controls.RegistrationThreshold)
            {
                return;
            }

            // Each direction has its own cooldown: after a right swipe registers it stays blocked
            // for 0.15 s, about 9 frames at 60 fps, while a left swipe can still register.
            if (swipeDistance > 0)
            {
                if (this.remainingCooldownRight <= 0)
                {
                    this.remainingCooldownRight = GeneralSettings.Controls.Cooldown;
                    this.isTurningRight = true;
                }
            }
            else
            {
                if (this.remainingCooldownLeft <= 0)
                {
                    this.remainingCooldownLeft = GeneralSettings.Controls.Cooldown;
                    this.isTurningLeft = true;
                }
            }
        }
    }
}

/*
 * Turns taps in one side's screen strip into track rotation requests and shows a tap rectangle on
 * the half that was hit. The strip, its center and both rectangles are fixed at construction;
 * Update must run each frame before GetCurrentTrackRotationState, since it clears and sets the
 * flags the getter reports.
 */
namespace Assets.Scripts.Input
{
    using Assets.Scripts.Effects;
    using GameSettings;
    using UnityEngine;

    public class TapTouchInputController : IInputController
    {
        private bool isSystemLeft;
        private int leftBoundary;
        private int rightBoundary;
        private int screenCenter;
        private bool isTurningLeft;
        private bool isTurningRight;
        private TapRectangle leftRect;
        private TapRectangle rightRect;

        public TapTouchInputController(bool isSystemLeft)
        {   
            this.isSystemLeft = isSystemLeft;
            this.leftBoundary = GeneralSettings.Controls.GetLeftScreenBoundary(isSystemLeft);
            this.rightBoundary = GeneralSettings.Controls.GetRightScreenBoundary(isSystemLeft);
            // Midpoint of the strip: for the right side on a 1920-pixel screen, (960 + 1920) / 2 =
            // 1440, and a tap at 1440 or more counts as right.
            this.screenCenter = (this.leftBoundary + this.rightBoundary) / 2;
            this.leftRect = TapRectangleManager.GetInstance().GetLeftRectangle(isSystemLeft).GetComponent<TapRectangle>();
            this.rightRect = TapRectangleManager.GetInstance().GetRightRectangle(isSystemLeft).GetComponent<TapRectangle>();
        }

        public PossibleHorizontalRotations GetCurrentTrackRotationState()
        {
            if (this.isTurningLeft)
            {
                return PossibleHorizontalRotations.Left;
            }
               
            if (this.isTurningRight)
            {
                return PossibleHorizontalRotations.Right;
            }
                
            return PossibleHorizontalRotations.None;
        }

        public void Update()
        {
            this.isTurningLeft = false;
            this.isTurningRight = false;

            foreach (Touch touch in Input.touches)
            {
                // Only touches that began this frame count, so holding a finger down does not
                // repeat the turn.
                if (touch.phase != TouchPhase.Began)
                {
                    continue;
                }

                float x = touch.position.x;

                if (x < this.leftBoundary || x > this.rightBoundary)
                {
                    continue;
                }

                if (x < this.screenCenter)
                {
                    this.isTurningLeft = true;
                }
                else
                {
                    this.isTurningRight = true;
                }

                // The first qualifying tap decides, so at most one direction is set per frame.
                break;
            }

            if (this.isTurningLeft)
            {
                this.leftRect.gameObject.SetActive(true);
                this.leftRect.Activate();
            }

            if (this.isTurningRight)
            {
                this.rightRect.gameObject.SetActive(true);
                this.rightRect.Activate();
            }
        }
    }
}

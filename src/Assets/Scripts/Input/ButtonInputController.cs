/*
 * Latches turn requests from on-screen buttons for one side of the screen and hands each one out
 * once to whoever polls the input. A scene object registers itself in a static table keyed by its
 * side in Start, and GetInstance returns the entry for that side.
 */
namespace Assets.Scripts.Input
{
    using System.Collections.Generic;
    using UI;
    using UnityEngine;
    using UnityEngine.UI;

    public class ButtonInputController : MonoBehaviour, IInputController
    {
        private static Dictionary<bool, ButtonInputController> instances =
            new Dictionary<bool, ButtonInputController>();

        public bool IsSystemLeft;
        private PossibleHorizontalRotations currentRotation;

        private ButtonInputController()
        {
        }

        public static ButtonInputController GetInstance(bool isSystemLeft)
        {
            if (instances[isSystemLeft] == null)
            {
                instances[isSystemLeft] = new ButtonInputController();
            }

            return instances[isSystemLeft];
        }

        public void TurnLeft()
        {
            this.currentRotation = PossibleHorizontalRotations.Left;
        }

        public void TurnRight()
        {
            this.currentRotation = PossibleHorizontalRotations.Right;
        }

        public PossibleHorizontalRotations GetCurrentTrackRotationState()
        {
            // Reading clears the latch, so each button press is reported on one poll only, and a
            // second press before the poll overwrites the first.
            PossibleHorizontalRotations result = this.currentRotation;

            this.currentRotation = PossibleHorizontalRotations.None;

            return result;
        }

        public void Update()
        {
        }

        private void Start()
        {
            instances[this.IsSystemLeft] = this;
        }
    }
}

/*
 * Reads turn input from two fixed keys per screen side and reports it when polled; the keys come
 * from GeneralSettings.Controls at construction, A and D for the left side and the arrows
 * otherwise.
 */
namespace Assets.Scripts.Input
{
    using GameSettings;
    using UI;
    using UnityEngine;

    public class KeyboardInputController : IInputController
    {
        private KeyCode leftKeyCode;
        private KeyCode rightKeyCode;
        private bool isSystemLeft;

        public KeyboardInputController(bool isSystemLeft)
        {
            this.isSystemLeft = isSystemLeft;
            this.leftKeyCode = GeneralSettings.Controls.GetLeftRotationButton(isSystemLeft);
            this.rightKeyCode = GeneralSettings.Controls.GetRightRotationButton(isSystemLeft);
        }

        public PossibleHorizontalRotations GetCurrentTrackRotationState()
        {
            // GetKeyDown is true only on the frame the key went down, so holding a key turns once;
            // if both keys go down in one frame, Left wins.
            if (Input.GetKeyDown(this.leftKeyCode))
            {
                return PossibleHorizontalRotations.Left;
            }
               
            if (Input.GetKeyDown(this.rightKeyCode))
            {
                return PossibleHorizontalRotations.Right;
            }
                
            return PossibleHorizontalRotations.None;
        }

        public void Update()
        {
            // Only the left-side controller watches Escape, so with two keyboard controllers one
            // press toggles pause once.
            if (this.isSystemLeft && Input.GetKeyDown(KeyCode.Escape))
            {
                PauseMenu.GetInstance().TogglePause();
            }
        }
    }
}

/*
 * Slides the Arcade shop panel between an on and an off Y position, set by ShowMenu and HideMenu,
 * and refreshes the currency label from the save data every frame. The panel stays active only in
 * Arcade mode and starts hidden. Update moves toward whichever target was set last, so calling
 * Show or Hide mid-slide simply reverses the direction.
 */
using Assets.Scripts.GameSettings;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    public class ShopMenu : MonoBehaviour
    {
        public GameObject CurrencyTextField;

        private float targetYPosition;

        private ArcadeModeSettings ArcadeModeSettingsInstance
        {
            get
            {
                return ArcadeModeSettings.GetInstance();
            }
        }

        public void ShowMenu()
        {
            targetYPosition = ShopSettings.ShopMenuOnYPosition;
        }

        public void HideMenu()
        {
            targetYPosition = ShopSettings.ShopMenuOffYPosition;
        }

        void Start()
        {
            if(GameModeManager.CurrentGameMode == GameModes.Arcade)
            {
                this.gameObject.SetActive(true);
            }
            else
            {
                this.gameObject.SetActive(false);
            }
            // Hidden is the start state, so the first frames slide the panel to the off position
            // from wherever the scene placed it.
            HideMenu();
        }

        void Update()
        {
            CurrencyTextField.GetComponent<Text>().text = GameSaveManager.GetInstance().ArcadeModeCurrency.ToString();

            float currentYPosition = this.transform.localPosition.y;
            if(currentYPosition != targetYPosition)
            {
                float currentFrameSlideDistance = ShopSettings.ShopMenuSlideVelocity;
                // Moves a fixed distance per frame and snaps once within one step. From 100 to 0
                // at 30 per frame it goes 70, 40, 10, then snaps to 0 and also zeroes x and z.
                if (System.Math.Abs(currentYPosition - targetYPosition) < currentFrameSlideDistance)
                {
                    this.transform.localPosition = new Vector3(0f, targetYPosition, 0f);
                }
                else
                {
                    if (currentYPosition > targetYPosition)
                    {
                        this.transform.Translate(new Vector3(0f, -currentFrameSlideDistance, 0f));
                    }
                    else
                    {
                        this.transform.Translate(new Vector3(0f, currentFrameSlideDistance, 0f));
                    }
                }
            }
        }
    }
}

/*
 * Keeps a flash overlay alive for the configured flash duration and then destroys it. If the game
 * is over, it hides the overlay at once.
 */
using Assets.Scripts.GameSettings;
using UnityEngine;

namespace Assets.Scripts.Effects
{
    public class ScreenFlash : MonoBehaviour
    {
        private float timeLeft;

        // Use this for initialization
        void Start()
        {
            timeLeft = GeneralSettings.Effects.ScreenFlashDuration;
        }

        // Update is called once per frame
        void Update()
        {
            if (GameController.GetInstance().IsGameover)
            {
                // Deactivating stops further Update calls, so a flash that is showing at game over
                // is hidden rather than left to time out.
                gameObject.SetActive(false);
            }
            if (timeLeft < 0)
            {
                Destroy(this.gameObject);
            }
            else
            {
                timeLeft -= Time.deltaTime;
            }
        }
    }
}

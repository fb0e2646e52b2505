/*
 * Pause overlay where Pause and Resume switch the music, Time.timeScale and the panel's visibility
 * together. The instance registers in Awake, so GetInstance works from other Start methods; Start
 * then hides the panel.
 */
using Assets.Scripts.Effects;
using UnityEngine;

namespace Assets.Scripts.UI
{
    public class PauseMenu : MonoBehaviour
    {
        public GameObject ContinueButton;

        private static PauseMenu instance;
        private bool isPaused;

        public static PauseMenu GetInstance()
        {
            return instance;
        }

        public void TogglePause()
        {
            if(isPaused)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }

        public void Resume()
        {
            // Keeps the game frozen after game over, so resuming cannot restart a finished run.
            if(GameController.GetInstance().IsGameover)
            {
                return;
            }
            MusicPlayerController.GetInstance().GetComponent<AudioSource>().UnPause();
            isPaused = false;
            Time.timeScale = 1;
            this.gameObject.SetActive(false);
        }

        public void Pause()
        {
            // Pause has no game-over check, so it can still be opened then.
            MusicPlayerController.GetInstance().GetComponent<AudioSource>().Pause();
            isPaused = true;
            Time.timeScale = 0;
            this.gameObject.SetActive(true);
        }

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            this.gameObject.SetActive(false);
            isPaused = false;
        }
    }
}

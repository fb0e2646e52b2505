using Assets.Scripts;
using UnityEngine;

namespace Assets.Scripts.Effects
{
    public class MusicPlayerController : MonoBehaviour
    {
        private static MusicPlayerController instance;

        private bool isFirstTimePlaying;
        
        public static MusicPlayerController GetInstance()
        {
            return instance;
        }

        public void StopMusic()
        {
            var AudioSource = this.GetComponent<AudioSource>();
        
            AudioSource.Stop();
        }
        
        void Start()
        {
            // Set in Start rather than Awake, so GetInstance returns null until this object has
            // started.
            instance = this;
            var AudioSource = this.GetComponent<AudioSource>();

            if(GameModeManager.CurrentGameMode == GameModes.Rhythm)
            {
                AudioSource.clip = GameModeManager.GetInstance().Song;
                AudioSource.loop = false;
            }

            AudioSource.enabled = true;
            AudioSource.Play();
        }

        void Update()
        {
            MusicPlayerController[] foundMusicPlayers = FindObjectsOfType<MusicPlayerController>();

            var AudioSource = this.GetComponent<AudioSource>();
            // Music follows the game pause. A time scale of zero pauses playback, and any other
            // value resumes it.
            if (Time.timeScale == 0)
            {
                AudioSource.Pause();
            }
            else
            {
                AudioSource.UnPause();
            }
        }
    }
}

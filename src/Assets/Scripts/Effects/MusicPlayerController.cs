/*
 * Plays background music on the attached AudioSource when the scene starts. In rhythm mode it
 * switches to the mode's song and turns looping off. Every frame it pauses or resumes the music to
 * follow whether game time is frozen. A static reference to the started instance lets other code
 * stop the music.
 */
using Assets.Scripts;
using UnityEngine;

namespace Assets.Scripts.Effects
{
    public class MusicPlayerController : MonoBehaviour
    {
        /// <summary>
        /// This is assigned in Start, so GetInstance returns null until the first Start has run.
        /// </summary>
        private static MusicPlayerController instance;

        private bool isFirstTimePlaying;
        
        public static MusicPlayerController GetInstance()
        {
            return instance;
        }

        public void StopMusic()
        {
            var audioSource = this.GetComponent<AudioSource>();
        
            audioSource.Stop();
        }
        
        void Start()
        {
            instance = this;
            var audioSource = this.GetComponent<AudioSource>();

            // In other modes the clip and loop setting already on the AudioSource are kept.
            if(GameModeManager.CurrentGameMode == GameModes.Rhythm)
            {
                audioSource.clip = GameModeManager.GetInstance().Song;
                audioSource.loop = false;
            }

            audioSource.enabled = true;
            audioSource.Play();
        }

        void Update()
        {
            var audioSource = this.GetComponent<AudioSource>();
            // Only a time scale of exactly zero pauses the music; any other value, including slow
            // motion, resumes playback.
            if (Time.timeScale == 0)
            {
                audioSource.Pause();
            }
            else
            {
                audioSource.UnPause();
            }
        }
    }
}

/*
 * SelectSong hands this entry's DifficultyFile and Song clip to GameModeManager.SetRhythmMode to
 * configure Rhythm mode.
 */
namespace Assets.Scripts.UI
{
    using UnityEngine;

    public class SongDifficultyUI : MonoBehaviour
    {
        public GameObject Text;
        public TextAsset DifficultyFile;
        public AudioClip Song;

        public void SelectSong()
        {
            GameModeManager gameModeManager = GameModeManager.GetInstance();
            gameModeManager.SetRhythmMode(DifficultyFile, Song);
        }
    }
}

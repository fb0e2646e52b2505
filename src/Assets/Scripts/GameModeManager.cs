using Assets.Scripts.GameSettings;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts
{
    /// <summary>
    /// Starts a run in the chosen mode from the title scene, and keeps the mode, the rhythm song
    /// and the leaderboard across scene loads.
    /// </summary>
    public class GameModeManager : MonoBehaviour
    {
        public static GameModes CurrentGameMode;
        public static ILeaderboard Leaderboard = new FacebookLeaderboard();

        private static GameModeManager instance;

        /// <summary>
        /// The song that MusicPlayerController plays in Rhythm mode.
        /// </summary>
        public AudioClip Song { get; private set; }

        public static GameModeManager GetInstance()
        {
            return instance;
        }

        public void SetArcadeMode()
        {
            StartRun(GameModes.Arcade);
        }

        public void SetClassicMode()
        {
            StartRun(GameModes.Classic);
        }

        /// <summary>
        /// A chart that does not decode does not start the run.
        /// </summary>
        public void SetRhythmMode(TextAsset difficultyFile, AudioClip song)
        {
            if (!RhythmModeSettings.GetInstance().TryConstructLevel(difficultyFile.text))
            {
                Debug.LogError("The chart " + difficultyFile.name + " could not be decoded");
                return;
            }
            this.Song = song;
            StartRun(GameModes.Rhythm);
        }

        private void StartRun(GameModes mode)
        {
            CurrentGameMode = mode;
            SceneManager.LoadScene(GeneralSettings.SceneNames.PlaySceneName);
        }

        private void Awake()
        {
            // The newest instance wins, as with PrefabManager, and is kept across scene loads.
            if (instance != null && instance != this)
            {
                Destroy(instance.gameObject);
            }
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
}

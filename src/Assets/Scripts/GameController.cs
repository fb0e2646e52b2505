/*
 * Runs the play scene. It tracks the score, the multiplier and timed buffs, and it chooses the
 * mode settings at start. Every frame it refreshes the score, level, multiplier and high-score
 * text. Score comes from a per-second base amount and from AddScore callers, scaled by the level
 * multiplier plus collected pickup multipliers. It also handles bomb clears across the two side
 * systems, game over with leaderboard posting, and scene changes. Awake sets the static instance,
 * and Start must run before Update or AddScore because it creates the buff table and the mode
 * settings.
 */
using Assets.Scripts.Effects;
using Assets.Scripts.GameSettings;
using Assets.Scripts.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Scripts
{
    public class GameController : MonoBehaviour
    {
        public GameObject SystemControllerLeft;
        public GameObject SystemControllerRight;
        public GameObject LevelNumberTextField;
        public GameObject MultiplierNumberTextField;
        public GameObject ScoreNumberTextField;
        public GameObject HighScoreNumberTextField;

        /// <summary>
        /// The score is a float so that small per-frame gains add up; it is shown truncated to an
        /// integer.
        /// </summary>
        public float CurrentScore { get; private set; }
        /// <summary>
        /// This is recomputed in every Update from the current difficulty plus pickupMultiplier, so
        /// AddScore before the first Update multiplies by 0.
        /// </summary>
        private float totalMultiplier;
        private float pickupMultiplier;

        /// <summary>
        /// This holds the remaining seconds for each buff. A buff counts as active for as long as
        /// it has an entry here.
        /// </summary>
        private IDictionary<PlayerBuff, float> buffTimers;

        private static GameController instance;
        /// <summary>
        /// It starts empty, so the first Update flashes the screen unless the level name is itself
        /// empty.
        /// </summary>
        private string lastLevelName = string.Empty;
        private ModeSpecificGameSettings currentGameModeSettings;
        /// <summary>
        /// This is the stored best for the current mode, read once at start and compared in Update
        /// to keep the high-score text live.
        /// </summary>
        private long currentHighScore;
        private ILeaderboard _leaderboard;

        public static GameController GetInstance()
        {
            return instance;
        }

        public bool IsGameover
        {
            get;
            private set;
        }
        
        public void AddScore(float score)
        {
            // The TimeSlowm buff doubles the base score before the multiplier. For example, a
            // score of 10 with a total multiplier of 3 adds 60.
            if(this.IsBuffActive(PlayerBuff.TimeSlowm))
            {
                score *= 2f;
            }
            this.CurrentScore += score*totalMultiplier;
        }

        public void RestartGame()
        {
            // Time scale is restored before reloading, in case the game was paused or frozen.
            Time.timeScale = 1f;
            SceneManager.LoadScene(GeneralSettings.SceneNames.PlaySceneName);
        }

        public void ToLeaderboards()
        {
            SceneManager.LoadScene(GeneralSettings.SceneNames.LeaderboardSceneName);
        }

        public void ClearSystem(bool isLeft)
        {
            bool hasBomb;
            bool unlimitedBombs;
            // Arcade reads the bomb upgrade level: 10 or more clears both sides, and 15 or more
            // passes true to ClearEntities. Classic clears only the chosen side with false. Any
            // other mode clears only the chosen side with true.
            switch (GameModeManager.CurrentGameMode)
            {
                case GameModes.Arcade:
                    int progress = GameSaveManager.GetInstance().GetUpgradeProgress(UpgradableItems.Bomb);
                    hasBomb = progress >= 10;
                    unlimitedBombs = progress >= 15;
                    break;
                case GameModes.Classic:
                    hasBomb = false;
                    unlimitedBombs = false;
                    break;
                default:
                    hasBomb = false;
                    unlimitedBombs = true;
                    break;
            }

            SystemController leftSys = SystemControllerLeft.GetComponent<SystemController>();
            SystemController rightSys = SystemControllerRight.GetComponent<SystemController>();
            if (hasBomb)
            {
                leftSys.ClearEntities(unlimitedBombs);
                rightSys.ClearEntities(unlimitedBombs);
            }
            else if (isLeft)
            {
                leftSys.ClearEntities(unlimitedBombs);
            }
            else
            {
                rightSys.ClearEntities(unlimitedBombs);
            }
        }

        public void SetGameOver()
        {
            // Repeated calls after the first return here, so the score is posted and the screen is
            // activated only once.
            if (this.IsGameover)
            {
                return;
            }
            this.IsGameover = true;
            // A tie also counts as a new high score. The score is truncated to an int and stored
            // in GameStats, not in the per-mode save data.
            if (CurrentScore >= GameStats.HighScore)
            {
                GameStats.HighScore = (int)CurrentScore;
                // The score is posted only if the leaderboard is connected at this moment.
                if (_leaderboard.isConnected())
                {
                    _leaderboard.PostScore(GameStats.PlayerName, GameStats.HighScore);
                }
            }

            GameOverScreen.GetInstance().Activate(null);
        }

        public void ReturnToMenu()
        {
            SceneManager.LoadScene(GeneralSettings.SceneNames.TitleSceneName);
        }

        public void AddMultiplier(float multiplier)
        {
            pickupMultiplier += multiplier;
        }

        public void AddBuff(PlayerBuff buff, float time)
        {
            // Adding a buff that is already active replaces its remaining time rather than
            // extending it.
            buffTimers[buff] = time;
        }

        public bool IsBuffActive(PlayerBuff buff)
        {
            return buffTimers.ContainsKey(buff);
        }

        public ModeSpecificGameSettings ModeSpecificSettings
        {
            get
            {
                return currentGameModeSettings;
            }
        }

        public void RemoveBuff(PlayerBuff buff)
        {
            buffTimers.Remove(buff);
        }

        private void GetUserScoreCallback(int userHighScore)
        {
            // The local high score only rises to the leaderboard value; it never drops.
            if (userHighScore >= GameStats.HighScore)
            {
                GameStats.HighScore = userHighScore;
            }
        }

        IEnumerator RetrievePlayerScore()
        {
            // This polls once per frame until the leaderboard connects, then fetches the user's
            // score once. If it never connects, the coroutine keeps polling while the scene lives.
            while (!_leaderboard.isConnected())
            {
                yield return null;
            }

            if (_leaderboard.isConnected())
            {
                _leaderboard.FetchUserScore(GetUserScoreCallback);
            }
        }

        // Use this for initialization
        void Start()
        {
            this.CurrentScore = 0;
            this.pickupMultiplier = 0;
            this.buffTimers = new Dictionary<PlayerBuff, float>();

            Time.timeScale = 1f;
            // This expects the save data to hold an entry for the current mode.
            this.currentHighScore = GameSaveManager.GetInstance().GetModeSpecificHighScore(GameModeManager.CurrentGameMode);
            _leaderboard = GameModeManager.Leaderboard;
            StartCoroutine(RetrievePlayerScore());

            switch (GameModeManager.CurrentGameMode)
            {
                case GameModes.Arcade:
                    currentGameModeSettings = ArcadeModeSettings.GetInstance();
                    // Padding makes a 13-digit field. For example, 4521 becomes "0000000004521".
                    HighScoreNumberTextField.GetComponent<Text>().text = currentHighScore.ToString().PadLeft(13, '0');
                    break;
                case GameModes.Classic:
                    currentGameModeSettings = ClassicModeSettings.GetInstance();
                    HighScoreNumberTextField.GetComponent<Text>().text = currentHighScore.ToString().PadLeft(13, '0');
                    break;
                case GameModes.Rhythm:
                    currentGameModeSettings = RhythmModeSettings.GetInstance();
                    // Hiding the field in rhythm mode also stops Update from rewriting it, because
                    // Update checks activeSelf.
                    HighScoreNumberTextField.SetActive(false);
                    break;
            }
        }
        

        private void Awake()
        {
            instance = this;
        }


        // Update is called once per frame
        void Update()
        {
            float timeDelta = Time.deltaTime;
            if (HighScoreNumberTextField.activeSelf && this.CurrentScore > currentHighScore)
            {
                HighScoreNumberTextField.GetComponent<Text>().text = ( (int) (this.CurrentScore)).ToString().PadLeft(13,'0');
            }
            // The loop runs over the enum values rather than the dictionary, so removing entries
            // inside it does not change the collection being enumerated.
            foreach (PlayerBuff buff in Enum.GetValues(typeof(PlayerBuff)))
            {
                float leftOverTime;
                if (buffTimers.TryGetValue(buff, out leftOverTime))
                {
                    buffTimers[buff] -= timeDelta;
                    // leftOverTime is the value before this frame's subtraction, so a buff is
                    // removed one frame after its time reaches zero. For example, 0.05 left with a
                    // 0.1 second frame becomes -0.05 and is removed on the next frame.
                    if (leftOverTime <= 0)
                    {
                        buffTimers.Remove(buff);
                    }
                }
            }

            DifficultyDefinition currentDifficulty = currentGameModeSettings.GetDifficulty();
            // For example, a level multiplier of 2 plus 0.5 from pickups gives 2.5x.
            this.totalMultiplier = currentDifficulty.LevelScoreMultiplier + this.pickupMultiplier;

            BackgroundManager bgManager = BackgroundManager.GetInstance();
            bgManager.SetBackgroundColor(currentDifficulty.LevelBackgroundColor);
            bgManager.IsStarActive = currentDifficulty.IsStarOn;

            if (lastLevelName != currentDifficulty.levelName)
            {
                lastLevelName = currentDifficulty.levelName;
                // The screen flashes on every change of level name, including the first frame of
                // play.
                EffectController.GetInstance().ScreenFlash("");
            }

            // The base score goes through AddScore so that the multiplier and the TimeSlowm
            // doubling apply, and with a time scale of zero it adds nothing.
            this.AddScore(currentGameModeSettings.ScorePerSecond * Time.deltaTime);
            this.LevelNumberTextField.GetComponent<Text>().text = currentDifficulty.levelName;

            this.MultiplierNumberTextField.GetComponent<Text>().text = this.totalMultiplier.ToString() + "x";
            // Truncating and then left-padding with zeros to 13 digits matches the high-score
            // format.
            string scoreString = ((int)this.CurrentScore).ToString();
            int paddingAmount = 13 - scoreString.Length;
            for (int i = 0; i < paddingAmount; ++i)
            {
                scoreString = "0" + scoreString;
            }
            this.ScoreNumberTextField.GetComponent<Text>().text = scoreString;
        }

    }
}

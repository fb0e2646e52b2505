/*
 * End-of-run screen. Activate freezes the game, shows the final score and the high-score flag,
 * awards Arcade currency and saves. The instance registers itself in Start, which also hides it,
 * so GetInstance returns null until that Start has run.
 */
using Assets.Scripts.Effects;
using Assets.Scripts.GameSettings;
using Assets.Scripts.Utility;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI
{
    public class GameOverScreen : MonoBehaviour
    {
        public GameObject RewardItems;
        public GameObject CurrencyGainField;
        public GameObject FinalScoreField;
        public GameObject NewHighScoreText;
        public GameObject ShopDropdownButton; // Unfortunately we can't disable the entire shop menu as well, because that would also hid the Game-over Screen itself
        
        private static GameOverScreen instance;

        public static GameOverScreen GetInstance()
        {
            return instance;
        }

        public void Activate(bool? isSenderSystemLeft = null)
        {
            MusicPlayerController.GetInstance().StopMusic();

            // Halts time-scaled motion. PauseMenu.Resume returns early once the game is over, so
            // this stays in place.
            Time.timeScale = 0;
            this.gameObject.SetActive(true);

            // Next(0, 2) returns 0 or 1, so an interstitial appears on about half of game overs.
            if (GlobalRandom.GetNextRandomNumber(0, 2) == 1)
            {
                Chartboost.showInterstitial(CBLocation.HomeScreen);
            }

            ShopDropdownButton.SetActive(GameModeManager.CurrentGameMode == GameModes.Arcade);

            GameSaveManager gameSaveManager = GameSaveManager.GetInstance();

            float finalScore = GameController.GetInstance().CurrentScore;
            FinalScoreField.GetComponent<Text>().text = ((int)finalScore).ToString();
            // The score is truncated to int for both display and the high-score update, so 1234.9
            // shows as 1234.
            NewHighScoreText.SetActive(gameSaveManager.UpdateScore(GameModeManager.CurrentGameMode, (int)finalScore));

            if (GameModeManager.CurrentGameMode == GameModes.Arcade)
            {
                int currency = ShopSettings.GetCurrencyFromScore(finalScore);
                CurrencyGainField.GetComponent<Text>().text = currency.ToString();
                gameSaveManager.IncreaseCurrency(currency);
            }
            else
            {
                RewardItems.SetActive(false);
            }

            // One save covers both the score and any currency gained.
            gameSaveManager.Save();
        }

        void Start()
        {
            this.gameObject.SetActive(false);
            instance = this;
        }
    }
}

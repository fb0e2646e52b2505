/*
 * Shows the leaderboard scene. On start it hides both score columns behind a placeholder and asks
 * the leaderboard held by GameModeManager for scores. When the callback arrives, it writes up to
 * ten entries into the rows of the left and right panels, then swaps the placeholder for the
 * columns. The two button handlers load the play scene or the title scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Assets.Scripts.GameSettings;

namespace Assets.Scripts
{
    public class LeaderboardController : MonoBehaviour
    {
        public GameObject PlaceholderScoresPanel;
        public GameObject ScoresPanelLeft;
        public GameObject ScoresPanelRight;

        private ILeaderboard _leaderboard;
        /// <summary>
        /// Ten rows, five per panel, matching the split at index 5 in onScoresRetrieved.
        /// </summary>
        private const int _maxScoresToDisplay = 10;

        void Start()
        {
            _leaderboard = GameModeManager.Leaderboard;
            PlaceholderScoresPanel.SetActive(true);
            ScoresPanelLeft.SetActive(false);
            ScoresPanelRight.SetActive(false);
            // The columns stay hidden until the leaderboard invokes the callback; if it never
            // does, the placeholder stays on screen.
            _leaderboard.FetchScores(onScoresRetrieved);
        }

        public void BackButton()
        {
            SceneManager.LoadScene(GeneralSettings.SceneNames.PlaySceneName);
        }

        public void MainMenuButton()
        {
            SceneManager.LoadScene(GeneralSettings.SceneNames.TitleSceneName);
        }

        private void onScoresRetrieved(List<ILeaderboardEntry> scoresReport)
        {
            // Use the retrieved information to set up the scoreboard
            for (int i = 0; i < scoresReport.Count && i < _maxScoresToDisplay; i++)
            {
                ILeaderboardEntry leaderboardEntry = scoresReport[i];
                Transform panelTransform;
                // Entries 0–4 fill children 0–4 of the left panel and entries 5–9 fill children
                // 0–4 of the right panel; for example, entry 7 lands in right child 2.
                if (i < 5)
                {
                    panelTransform = ScoresPanelLeft.transform.GetChild(i);
                }
                else
                {
                    panelTransform = ScoresPanelRight.transform.GetChild(i - 5);
                }
                // Each row needs at least three Text components in this array; index 1 receives
                // the name, index 2 the score, and index 0 is left as is.
                Text[] children = panelTransform.GetComponentsInChildren<Text>();
                Text playerNameField = children[1];
                Text playerScoreField = children[2];
                playerNameField.text = leaderboardEntry.DisplayName;
                playerScoreField.text = leaderboardEntry.Score.ToString();
            }
            PlaceholderScoresPanel.SetActive(false);
            ScoresPanelLeft.SetActive(true);
            ScoresPanelRight.SetActive(true);
        }

    }

}

using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.GameSettings;
using Assets.Scripts.Input;
using Assets.Scripts.TrackObjects;
using Assets.Scripts.UI;
using Facebook.Unity;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules, branches and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests : GameTest
    {
        /// <summary>
        /// A chart header with no rows after it: track movement speed -11.5, time-slow duration 5,
        /// shield duration 5 and starting Z position 20, in the order the chart test decodes them;
        /// tests append lane rows to it.
        /// </summary>
        private const string SafeChart = "-11.5\n5\n5\n20\n";

        [Fact]
        public void ArcadeLevelFollowsTheScoreAndAlwaysLeavesAGap()
        {
            Play("Arcade");
            ArcadeModeSettings arcade = ArcadeModeSettings.GetInstance();
            Assert.Equal("1", arcade.GetDifficulty().levelName);
            // AddScore is given a difference, which aims the total at 450. The level is still "1"
            // there and becomes "2" only after 100 more, so the step up lies above 450 and at or
            // below 550.
            Game.AddScore(450 - Game.CurrentScore);
            Assert.Equal("1", arcade.GetDifficulty().levelName);
            Game.AddScore(100);
            Assert.Equal("2", arcade.GetDifficulty().levelName);

            DifficultyDefinition previous = arcade.GetDifficulty();
            // The target doubles from 2000 to 64000, six steps in all. At each step the speed
            // value may not rise (chart speeds are negative, such as -11.5), the score multiplier
            // may not fall, and covered lanes may grow but never past 5, so one of the six lanes
            // always stays free.
            for (int score = 2000; score <= 100000; score *= 2)
            {
                Game.AddScore(score - Game.CurrentScore);
                DifficultyDefinition level = arcade.GetDifficulty();
                Assert.True(level.TrackMovementSpeed <= previous.TrackMovementSpeed);
                Assert.True(level.LevelScoreMultiplier >= previous.LevelScoreMultiplier);
                Assert.InRange(level.LanesCoveredPerObstacleGroup, previous.LanesCoveredPerObstacleGroup, 5);
                previous = level;
            }
            Assert.Equal("7", previous.levelName);
        }

        [Fact]
        public void ArcadeUpgradesScaleWhatPickupsGive()
        {
            ArcadeModeSettings arcade = ArcadeModeSettings.GetInstance();
            float cube = arcade.ScorePerScoreCube;
            float multiplier = arcade.MultiplierPerPickup;
            float shield = arcade.ShieldBubbleDuration;
            float timeSlow = arcade.TimeSlowDuration;
            int bombRange = arcade.BombRange();

            // Levels up to 4 leave score cubes and bomb range unchanged. Level 5 doubles cubes and
            // multiplier pickups and gives 1.5 times the shield and time-slow durations; level 14
            // gives four times and two times.
            BuyAllUpTo(4);
            Assert.Equal(cube, arcade.ScorePerScoreCube);
            Assert.Equal(bombRange, arcade.BombRange());
            BuyAllUpTo(5);
            Assert.Equal(2 * cube, arcade.ScorePerScoreCube);
            Assert.Equal(2 * multiplier, arcade.MultiplierPerPickup);
            Assert.Equal(1.5f * shield, arcade.ShieldBubbleDuration);
            Assert.Equal(1.5f * timeSlow, arcade.TimeSlowDuration);
            Assert.True(arcade.BombRange() > bombRange);
            BuyAllUpTo(14);
            Assert.Equal(4 * cube, arcade.ScorePerScoreCube);
            Assert.Equal(4 * multiplier, arcade.MultiplierPerPickup);
            Assert.Equal(2 * shield, arcade.ShieldBubbleDuration);
            Assert.Equal(2 * timeSlow, arcade.TimeSlowDuration);
            Assert.False(arcade.IsScoreCubeMagnetActive || arcade.IsMultiplierMagnetActive);
            // Neither magnet is on at level 14. The score cube and multiplier magnets turn on only
            // when those items reach level 15.
            BuyUpTo(UpgradableItems.ScoreCube, 15);
            BuyUpTo(UpgradableItems.Multiplier, 15);
            Assert.True(arcade.IsScoreCubeMagnetActive && arcade.IsMultiplierMagnetActive);
        }

        /// <summary>
        /// Raises each UpgradableItems value to the given level with BuyUpTo, in enum order.
        /// </summary>
        private static void BuyAllUpTo(int level)
        {
            foreach (UpgradableItems item in Enum.GetValues(typeof(UpgradableItems)))
            {
                BuyUpTo(item, level);
            }
        }

        [Fact]
        public void ArcadePickupsNeverSpawnAtLevelZeroAndMoreOftenAtHigherLevels()
        {
            ArcadeModeSettings arcade = ArcadeModeSettings.GetInstance();
            // Counts how many of 2000 calls to a spawn roll come back true. At level zero the
            // count must be exactly 0, so the roll may have no chance at all there, not just a
            // small one.
            Func<Func<bool>, int> rolls = roll => Enumerable.Range(0, 2000).Count(i => roll());
            Assert.Equal(0, rolls(arcade.DoesSpawnBomb));
            Assert.Equal(0, rolls(arcade.DoesSpawnMultiplier));

            BuyUpTo(UpgradableItems.Bomb, 1);
            int low = rolls(arcade.DoesSpawnBomb);
            // Compares two random samples of 2000 rolls, so the level-15 bomb chance must be
            // clearly higher than level 1's for this to hold.
            BuyUpTo(UpgradableItems.Bomb, 15);
            Assert.True(rolls(arcade.DoesSpawnBomb) > low);
        }

        [Fact]
        public void ScoreTakesTheMultiplierAndTimeSlowDoublesPointsBeforeIt()
        {
            Play("Arcade");
            Game.AddMultiplier(2f);
            Do("run 1");
            float before = Game.CurrentScore;
            Game.AddScore(5);
            // Five points after the multiplier is raised by 2 add 15, so the multiplier applied
            // here is 3.
            Assert.Equal(15f, Game.CurrentScore - before, 3);

            // With TimeSlowm active the same 5 points add 30: doubled to 10, then multiplied by 3.
            Game.AddBuff(PlayerBuff.TimeSlowm, 1f);
            before = Game.CurrentScore;
            Game.AddScore(5);
            Assert.Equal(30f, Game.CurrentScore - before, 3);
        }

        [Fact]
        public void ABuffLastsOneFramePastItsTimeAndANewOneReplacesTheRest()
        {
            Play("Arcade");
            // A 0.02-second shield is still on after two frames and off after the third.
            Game.AddBuff(PlayerBuff.Shield, 0.02f);
            Do("run 2");
            Assert.True(Game.IsBuffActive(PlayerBuff.Shield));
            Do("run 1");
            Assert.False(Game.IsBuffActive(PlayerBuff.Shield));

            // The 0.01-second shield replaces the 10-second one instead of adding to it, so two
            // frames later no shield is left.
            Game.AddBuff(PlayerBuff.Shield, 10f);
            Game.AddBuff(PlayerBuff.Shield, 0.01f);
            Do("run 2");
            Assert.False(Game.IsBuffActive(PlayerBuff.Shield));
        }

        [Theory]
        [InlineData("click GameModeManager SetArcadeMode", 0, false, false)]
        [InlineData("click GameModeManager SetArcadeMode", 10, true, false)]
        [InlineData("click GameModeManager SetArcadeMode", 15, true, true)]
        [InlineData("click GameModeManager SetClassicMode", 15, false, false)]
        [InlineData("click Sample SelectSong", 15, false, true)]
        public void ClearSystemFollowsTheModeAndTheBombUpgrade(string mode, int bombLevel, bool bothSides, bool obstaclesOnly)
        {
            // Score cube level 15 is bought in every case. Only the bomb level, and the mode the
            // command picks, change between rows.
            BuyUpTo(UpgradableItems.ScoreCube, 15);
            BuyUpTo(UpgradableItems.Bomb, bombLevel);
            Do(mode, "run 20");
            // BombRange is a number of rings, and only that many of the first rings in each system
            // are counted.
            int range = Game.ModeSpecificSettings.BombRange();
            int[] before = { Active<TrackObstacle>("LeftSystem", range), Active<TrackPickup>("LeftSystem", range), Active<TrackObstacle>("RightSystem", range) };
            // Obstacles must be on both sides, and pickups on the left when obstaclesOnly is set,
            // so the counts after clearing can show what was removed.
            Assert.True(before[0] > 0 && before[2] > 0 && (before[1] > 0 || !obstaclesOnly));

            Game.ClearSystem(true);

            // Left obstacles always go. Left pickups stay only when obstaclesOnly is set, and
            // right obstacles go only when bothSides is set; for example, arcade with bomb level
            // 10 clears both sides and their pickups.
            Assert.Equal(0, Active<TrackObstacle>("LeftSystem", range));
            Assert.Equal(obstaclesOnly ? before[1] : 0, Active<TrackPickup>("LeftSystem", range));
            Assert.Equal(bothSides ? 0 : before[2], Active<TrackObstacle>("RightSystem", range));
        }

        /// <summary>
        /// Sums the T entities under the first rings TrackEntityRing objects of the named system,
        /// in depth-first order. GetComponentsInChildren skips children whose object is inactive,
        /// so an entity counts only while it and its parents up to the ring are active.
        /// </summary>
        private static int Active<T>(string system, int rings) where T : TrackEntity
        {
            return Find(system).GetComponentsInChildren<TrackEntityRing>().Take(rings).Sum(ring => ring.GetComponentsInChildren<T>().Length);
        }

        [Fact]
        public void GameOverPostsAHighScoreThatReachesTheBestOnlyWhenConnected()
        {
            GameModeManager.Leaderboard.Init();
            Play("Classic");
            // With a stored best of 1000, a game over at a lower score keeps 1000 and posts
            // nothing.
            GameStats.HighScore = 1000;
            Game.SetGameOver();
            Assert.Equal(1000, GameStats.HighScore);
            Assert.Empty(PostedScores());

            Do("click GameController RestartGame", "run 1");
            Game.AddScore(300);
            // Setting HighScore to the current score before SetGameOver makes this run count as
            // the best, and exactly one score, equal to it, is posted.
            GameStats.HighScore = (int)Game.CurrentScore;
            Game.SetGameOver();
            Assert.Equal(GameStats.HighScore, PostedScores().Single());

            // After FB.Reset, a run of 5000 still becomes GameStats.HighScore.
            FB.Reset();
            Do("click GameController RestartGame", "run 1");
            Game.AddScore(5000);
            Game.SetGameOver();
            Assert.Equal((int)Game.CurrentScore, GameStats.HighScore);
        }

        private static List<int> PostedScores()
        {
            List<int> scores = new List<int>();
            // The list is returned straight after FB.API, so it holds scores only if the callback
            // ran during that call. Each entry of "data" is read as a dictionary whose "score" is
            // an int.
            FB.API("/app/scores", HttpMethod.GET, result => scores.AddRange(((List<object>)result.ResultDictionary["data"]).Select(e => (int)((Dictionary<string, object>)e)["score"])));
            return scores;
        }

        [Fact]
        public void AShieldAbsorbsAHitAndEndsSoonAfterBelowShieldLevelFifteen()
        {
            Do("click Sample SelectSong", "run 1");
            Game.AddBuff(PlayerBuff.Shield, 5f);
            // The dropped obstacle is deactivated in the next frame without a game over, and forty
            // frames later the 5-second shield has already ended.
            GameObject obstacle = DropOnStar(Prefabs.ObstaclePrefab);
            Do("run 1");
            Assert.False(Game.IsGameover);
            Assert.False(obstacle.activeSelf);
            Do("run 40");
            Assert.False(Game.IsBuffActive(PlayerBuff.Shield));

            // At shield level 15 the same hit leaves the 5-second shield on after 41 frames, and
            // the run goes on.
            BuyUpTo(UpgradableItems.Shield, 15);
            Game.AddBuff(PlayerBuff.Shield, 5f);
            DropOnStar(Prefabs.ObstaclePrefab);
            Do("run 41");
            Assert.True(Game.IsBuffActive(PlayerBuff.Shield));
            Assert.False(Game.IsGameover);
        }

        [Fact]
        public void ABombPickupAlsoShieldsFromBombLevelFive()
        {
            Do("click Sample SelectSong", "run 1");
            // At bomb level 0 a bomb pickup gives no shield; at level 5 a bomb dropped on the
            // right system does.
            DropOnStar(Prefabs.BombPrefab);
            Do("run 1");
            Assert.False(Game.IsBuffActive(PlayerBuff.Shield));

            BuyUpTo(UpgradableItems.Bomb, 5);
            DropOnStar(Prefabs.BombPrefab, "RightSystem");
            Do("run 1");
            Assert.True(Game.IsBuffActive(PlayerBuff.Shield));
        }

        [Fact]
        public void RandomRingsAlwaysKeepAnOpenLane()
        {
            BuyUpTo(UpgradableItems.Shield, 15);
            Play("Classic");
            // The shield is renewed before each batch of ten frames, 600 frames in all, and every
            // TrackEntityRing in the scene is checked after each batch for at least one open lane
            // among lanes 0 to 5.
            for (int i = 0; i < 60; i++)
            {
                Game.AddBuff(PlayerBuff.Shield, 1f);
                Do("run 10");
                foreach (TrackEntityRing ring in EngineHost.Objects.Select(o => o.GetComponent<TrackEntityRing>()).Where(r => r != null))
                {
                    Assert.Contains(Enumerable.Range(0, 6), lane => ring.IsLaneOpen(lane));
                }
            }
            Assert.False(Game.IsGameover);
        }

        [Fact]
        public void MapColumnsTurnToTheirLanesAndShortRowsPlaceNothing()
        {
            // Rows are "100000|000001", the short row "10|1", and an empty row; each becomes one
            // ring per side.
            GameModeManager.GetInstance().SetRhythmMode(new TextAsset(SafeChart + "100000|000001\n10|1\n000000|000000\n"), new AudioClip("Test"));
            Do("run 5");

            TrackEntityRing[] left = Find("LeftSystem").GetComponentsInChildren<TrackEntityRing>();
            // Column 0 of the first left row sits on lane 0, at local x 0 and y -1.4.
            Vector3 column0 = left[0].GetTrackEntityOnLane(0).transform.localPosition;
            Assert.Equal(0f, column0.x, 3);
            Assert.Equal(-1.4f, column0.y, 3);
            TrackEntityRing right = Find("RightSystem").GetComponentsInChildren<TrackEntityRing>()[0];
            // Column 5 of the first right row sits on lane 5, at local x -1.4 × sin 60°, about
            // -1.212.
            Assert.Equal(-1.4f * (float)Math.Sin(Math.PI / 3), right.GetTrackEntityOnLane(5).transform.localPosition.x, 3);
            // The short row "10|1" places nothing on its left ring, though all three rows still
            // make rings.
            Assert.Empty(left[1].GetComponentsInChildren<TrackEntity>());
            Assert.Equal(3, left.Length);
        }

        [Fact]
        public void TheEndOfTheMapEndsTheRunOnce()
        {
            // Header: speed -55, time slow 5, shield 5, starting Z 0, then one empty row. Within
            // 20 frames the map ends, the run is over and both the game over screen and the new
            // high score are shown.
            GameModeManager.GetInstance().SetRhythmMode(new TextAsset("-55\n5\n5\n0\n000000|000000\n"), new AudioClip("Test"));
            Do("run 20");
            Assert.True(Game.IsGameover);
            Assert.True(Shown("GameOverScreen"));
            Assert.True(Shown("NewHighScore"));

            Find("GameOverScreen").SetActive(false);
            // With the screen hidden by hand, two Escape presses and 20 more frames neither show
            // it again nor bring timeScale back from 0.
            Do("key Escape", "run 1", "key Escape", "run 20");
            Assert.False(Shown("GameOverScreen"));
            Assert.Equal(0f, Time.timeScale);
        }

        [Fact]
        public void ChartsDecodeTheirHeaderLanesEffectsAndComments()
        {
            RhythmModeSettings rhythm = RhythmModeSettings.GetInstance();
            // Header -9, 4, 3, 12. The "#" line, with its bar, and the blank line are skipped;
            // "12|345" splits into left "12" and right "345"; "slow 2" goes to EffectList;
            // "nothing" lands in no list; "|000001" gives left "" and right "000001".
            Assert.True(rhythm.TryConstructLevel("-9\n4\n3\n12\n# a comment | with a bar\n\n12|345\nslow 2\nnothing\n|000001\n"));
            Assert.Equal(-9f, rhythm.GetDifficulty().TrackMovementSpeed);
            Assert.Equal(4f, rhythm.TimeSlowDuration);
            Assert.Equal(3f, rhythm.ShieldBubbleDuration);
            Assert.Equal(12f, rhythm.StartingZPosition);
            Assert.Equal(new[] { "12", "" }, rhythm.LeftMap);
            Assert.Equal(new[] { "345", "000001" }, rhythm.RightMap);
            Assert.Equal(new[] { "slow 2" }, rhythm.EffectList);

            // A header value that is not a number, a header of three lines, and a row with three
            // parts each make TryConstructLevel return false.
            Assert.False(rhythm.TryConstructLevel("-9\n4\nthree\n12\n"));
            Assert.False(rhythm.TryConstructLevel("-9\n4\n3\n"));
            Assert.False(rhythm.TryConstructLevel(SafeChart + "000000|000000|000000\n"));
        }

        [Fact]
        public void ShopPricesMaxLevelAndLocksFollowTheSettings()
        {
            // Item 0 costs 50 and item 14 costs 5000, and a score of 10000 converts to 211
            // currency.
            Assert.Equal(50, ShopSettings.GetItemPrice(0));
            Assert.Equal(5000, ShopSettings.GetItemPrice(14));
            Assert.Equal(211, ShopSettings.GetCurrencyFromScore(10000));
            Assert.Equal("+ CHANCE", ShopSettings.GetUpgradeDescription(UpgradableItems.ScoreCube));
            BuyUpTo(UpgradableItems.ScoreCube, 4);
            // At ScoreCube level 4 the description becomes "2x Amount", matching the doubling that
            // level 5 brings.
            Assert.Equal("2x Amount", ShopSettings.GetUpgradeDescription(UpgradableItems.ScoreCube));

            // Level 15 is the last: even with 100000 more currency it can't be bought, and the
            // description reads "N/A".
            BuyUpTo(UpgradableItems.ScoreCube, 15);
            Save.IncreaseCurrency(100000);
            Assert.False(ShopSettings.CanPlayerAfford(UpgradableItems.ScoreCube));
            Assert.Equal("N/A", ShopSettings.GetUpgradeDescription(UpgradableItems.ScoreCube));

            // Multiplier unlocks at an arcade score of 5000, not 4999, and a classic score of
            // 100000 does not unlock it; Shield stays locked at these scores.
            Save.UpdateScore(GameModes.Classic, 100000);
            Save.UpdateScore(GameModes.Arcade, 4999);
            Assert.False(ShopSettings.IsUpgradeUnlocked(UpgradableItems.Multiplier));
            Save.UpdateScore(GameModes.Arcade, 5000);
            Assert.True(ShopSettings.IsUpgradeUnlocked(UpgradableItems.Multiplier));
            Assert.False(ShopSettings.IsUpgradeUnlocked(UpgradableItems.Shield));
        }

        [Fact]
        public void FacebookLeaderboardParsesScoresFindsTheUsersAndRetriesForPublishPermission()
        {
            FacebookLeaderboard leaderboard = new FacebookLeaderboard();
            List<ILeaderboardEntry> entries = null;
            // Before Init, FetchScores never calls back, so entries stays null, and the
            // leaderboard reports no connection.
            leaderboard.FetchScores(scores => entries = scores);
            leaderboard.PostScore("Nobody", 10);
            Assert.Null(entries);
            Assert.False(leaderboard.isConnected());

            leaderboard.Init();
            Assert.False(FacebookLeaderboard.HasPublishActions);
            // Posting without publish permission ends with HasPublishActions set.
            leaderboard.PostScore("Alex", 300);
            Assert.True(FacebookLeaderboard.HasPublishActions);
            try
            {
                Environment.SetEnvironmentVariable("FB_USER_NAME", "Sam Other");
                leaderboard.LoginWithPublish();
                leaderboard.PostScore("Sam", 700);
                int userScore = -1;
                leaderboard.FetchUserScore(score => userScore = score);
                Assert.Equal(700, userScore);
            }
            finally
            {
                Environment.SetEnvironmentVariable("FB_USER_NAME", null);
            }

            leaderboard.FetchScores(scores => entries = scores);
            // Names shown are the user names, "Sam Other" and "Alex Player", not the names passed
            // to PostScore, and entries come highest score first.
            Assert.Equal(new[] { "Sam Other", "Alex Player" }, entries.Select(e => e.DisplayName));
            Assert.Equal(new[] { 700, 300 }, entries.Select(e => e.Score));
        }

        [Fact]
        public void LeaderboardShowsTheFirstTenScoresAcrossBothPanels()
        {
            GameModeManager.Leaderboard.Init();
            try
            {
                // Twelve users post 100 to 1200. Row n shows Player(13 − n) with (13 − n) × 100,
                // so row 10 holds 300 and scores 100 and 200 are left out.
                for (int i = 1; i <= 12; i++)
                {
                    Environment.SetEnvironmentVariable("FB_USER_NAME", "Player" + i);
                    FB.LogInWithPublishPermissions(new[] { "publish_actions" });
                    FacebookLeaderboard.PostScore(i * 100);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("FB_USER_NAME", null);
            }
            UnityEngine.SceneManagement.SceneManager.LoadScene(GeneralSettings.SceneNames.LeaderboardSceneName);
            Do("run 1");

            Assert.False(Shown("PlaceholderScoresPanel"));
            Assert.Equal("Player12", TextOf("Row1Name"));
            Assert.Equal("1200", TextOf("Row1Score"));
            Assert.Equal("Player7", TextOf("Row6Name"));
            Assert.Equal("300", TextOf("Row10Score"));
        }

        [Fact]
        public void KeyboardPrefersLeftAndOnlyTheLeftLanePauses()
        {
            Play("Classic");
            KeyboardInputController left = new KeyboardInputController(true);
            KeyboardInputController right = new KeyboardInputController(false);
            // With A and D in the same frame, the left controller reads Left; the right controller
            // reads Right from RightArrow.
            Input.QueueKey(KeyCode.A);
            Input.QueueKey(KeyCode.D);
            Input.QueueKey(KeyCode.RightArrow);
            Do("run 1");
            Assert.Equal(PossibleHorizontalRotations.Left, left.GetCurrentTrackRotationState());
            Assert.Equal(PossibleHorizontalRotations.Right, right.GetCurrentTrackRotationState());

            Input.QueueKey(KeyCode.Escape);
            Do("run 1");
            Assert.Equal(0f, Time.timeScale);
            // Escape is still down in this frame: the right controller's Update leaves the pause
            // alone, while the left one's turns timeScale back to 1.
            right.Update();
            Assert.Equal(0f, Time.timeScale);
            left.Update();
            Assert.Equal(1f, Time.timeScale);
            // A frame with no keys brings the left controller back to None.
            Do("run 1");
            Assert.Equal(PossibleHorizontalRotations.None, left.GetCurrentTrackRotationState());
        }

        [Fact]
        public void AButtonPressIsReportedOnce()
        {
            Play("Classic");
            ButtonInputController buttons = ButtonInputController.GetInstance(false);
            // The first read returns the press and the second returns None.
            buttons.TurnLeft();
            Assert.Equal(PossibleHorizontalRotations.Left, buttons.GetCurrentTrackRotationState());
            Assert.Equal(PossibleHorizontalRotations.None, buttons.GetCurrentTrackRotationState());
        }

        [Fact]
        public void TapsCountOnlyWhenTheyBeginAndTurnByTheHalfTouched()
        {
            Play("Arcade");
            TapTouchInputController tap = new TapTouchInputController(false);
            Input.QueueTouch(new Touch { position = new Vector2(700, 0), phase = TouchPhase.Moved });
            Do("run 1");
            tap.Update();
            Assert.Equal(PossibleHorizontalRotations.None, tap.GetCurrentTrackRotationState());

            // A touch that begins at x 900, right of 540, turns Right and shows TapRectangle4.
            Input.QueueTouch(new Touch { position = new Vector2(900, 0), phase = TouchPhase.Began });
            Do("run 1");
            tap.Update();
            Assert.Equal(PossibleHorizontalRotations.Right, tap.GetCurrentTrackRotationState());
            Assert.True(Shown("TapRectangle4"));
        }

        [Fact]
        public void SwipesNeedTheThresholdAndWaitOutTheirCooldownUnlessTheFingerLifts()
        {
            Play("Arcade");
            SwipeTouchInputController swipe = new SwipeTouchInputController(true);
            Func<float, TouchPhase, PossibleHorizontalRotations> move = (dx, phase) =>
            {
                Input.QueueTouch(new Touch { position = new Vector2(200, 0), deltaPosition = new Vector2(dx, 0), phase = phase });
                Do("run 1");
                swipe.Update();
                return swipe.GetCurrentTrackRotationState();
            };

            // Each move runs one frame. A delta of 2 is under the threshold, 10 turns Left, an
            // immediate second 10 gives None, -10 in the following frame turns Right, and an Ended
            // touch turns Left at once.
            Assert.Equal(PossibleHorizontalRotations.None, move(2, TouchPhase.Moved));
            Assert.Equal(PossibleHorizontalRotations.Left, move(10, TouchPhase.Moved));
            Assert.Equal(PossibleHorizontalRotations.None, move(10, TouchPhase.Moved));
            Assert.Equal(PossibleHorizontalRotations.Right, move(-10, TouchPhase.Moved));
            Assert.Equal(PossibleHorizontalRotations.Left, move(10, TouchPhase.Ended));
        }
    }
}

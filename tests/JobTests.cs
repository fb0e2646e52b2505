/*
 * Contains xUnit tests that play the game through GameTest's helpers by clicking buttons, pressing
 * keys or dropping prefab copies on a star, running frames and then checking labels, components,
 * scene names, saved values and leaderboard entries. Together they cover mode selection, track
 * layout in arcade, classic and rhythm runs, turning, touch input, pickups, obstacles, pausing,
 * the shop, the save file, the leaderboard, login and the scene effects. Every test starts on the
 * title scene set up by GameTest's constructor, and the frame counts in run commands decide how
 * far time has moved before each check.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Effects;
using Assets.Scripts.GameSettings;
using Assets.Scripts.Input;
using Assets.Scripts.TrackObjects;
using Assets.Scripts.UI;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One test for each job of the game, played through the start's scenes and commands.
    /// </summary>
    public class JobTests : GameTest
    {
        [Theory]
        [InlineData("click GameModeManager SetArcadeMode", "1", "1x")]
        [InlineData("click GameModeManager SetClassicMode", "∞", "5x")]
        [InlineData("click Sample SelectSong", "♫", "1x")]
        public void ChoosingAModeStartsThePlaySceneWithItsHud(string button, string level, string multiplier)
        {
            // Each row pairs a title-scene button with the level and multiplier text it should
            // produce two frames later.
            Do(button, "run 2");

            Assert.Equal("PlayScene", SceneManager.GetActiveScene().name);
            Assert.Equal(level, TextOf("LevelNumber"));
            Assert.Equal(multiplier, TextOf("MultiplierNumber"));
            // The score is shown as exactly thirteen digits.
            Assert.Matches("^[0-9]{13}$", TextOf("ScoreNumber"));
            // Only the rhythm row, whose level shows ♫, expects the high-score label hidden.
            Assert.Equal(level != "♫", Shown("HighScoreNumber"));
        }

        [Fact]
        public void ArcadeRunFillsRingsWithGapsAndUpgradedPickupsAndLevelsFollowTheScore()
        {
            // The score cube is upgraded to level 15 before the run begins, and the run then lasts
            // 40 frames.
            BuyUpTo(UpgradableItems.ScoreCube, 15);
            Play("Arcade");
            Do("run 40");

            List<TrackEntityRing> rings = Find("LeftSystem").GetComponentsInChildren<TrackEntityRing>().ToList();
            Assert.True(rings.Count > 30);
            // Every ring must leave at least one of its six lanes open, and at least one ring must
            // close some lane.
            Assert.All(rings, ring => Assert.Contains(Enumerable.Range(0, 6), lane => ring.IsLaneOpen(lane)));
            Assert.Contains(rings, ring => Enumerable.Range(0, 6).Any(lane => !ring.IsLaneOpen(lane)));
            Assert.True(Count<TrackScorePickup>() > 0);
            Assert.Equal(0, Count<TrackBombPickup>());

            int flashes = Count<ScreenFlash>();
            Color levelOneColour = Camera.main.backgroundColor;
            // Adding 600 points takes level 1 to level 2 within a frame: the level shows 2, the
            // multiplier 2x, the camera's background colour changes and exactly one more flash
            // appears.
            Game.AddScore(600);
            Do("run 1");
            Assert.Equal("2", TextOf("LevelNumber"));
            Assert.Equal("2x", TextOf("MultiplierNumber"));
            Assert.NotEqual(levelOneColour, Camera.main.backgroundColor);
            Assert.Equal(flashes + 1, Count<ScreenFlash>());
        }

        [Fact]
        public void ClassicRunHasNoPickupsAndScoresFromTimeAlone()
        {
            Play("Classic");
            Do("run 40");

            Assert.Equal("∞", TextOf("LevelNumber"));
            Assert.Equal(0, Count<TrackPickup>());
            // Classic scoring depends on time alone: ScorePerSecond times the 5x multiplier times
            // the time since load, to two places; at 10 a second and 2 seconds that would be 100.
            Assert.Equal(ClassicModeSettings.GetInstance().ScorePerSecond * 5 * Time.timeSinceLevelLoad, Game.CurrentScore, 2);
        }

        [Fact]
        public void RhythmRunFollowsTheChartPlaysTheSongAndEndsWhenTheMapHasPassed()
        {
            Do("click Sample SelectSong", "run 30");

            AudioSource music = Find("MusicPlayer").GetComponent<AudioSource>();
            Assert.Equal("Sample", music.clip.name);
            // The song is the chart's own clip, named Sample, and it plays once instead of
            // looping.
            Assert.False(music.loop);
            Assert.True(music.isPlaying);
            List<string> leftMap = RhythmModeSettings.GetInstance().LeftMap;
            List<TrackEntityRing> rings = Find("LeftSystem").GetComponentsInChildren<TrackEntityRing>().ToList();
            // The left side holds exactly one ring per row of the chart's left map, in the same
            // order.
            Assert.Equal(leftMap.Count, rings.Count);
            for (int i = 0; i < rings.Count; i++)
            {
                for (int column = 0; column < 6; column++)
                {
                    // A '1' in column c of row i closes lane c of ring i, and any other character
                    // leaves that lane open.
                    Assert.Equal(leftMap[i][column] != '1', rings[i].IsLaneOpen(column));
                }
            }

            // After 1200 more frames the map has passed: the game-over screen shows, the music has
            // stopped and the score is at least 100.
            Do("run 1200");
            Assert.True(Shown("GameOverScreen"));
            Assert.False(music.isPlaying);
            Assert.True(Game.CurrentScore >= 100);
        }

        [Fact]
        public void AChartThatDoesNotDecodeDoesNotStartTheRun()
        {
            // The Sample button's chart is replaced by text that the game must refuse, so
            // selecting it leaves the title scene active.
            Find("Sample").GetComponent<SongDifficultyUI>().DifficultyFile = new TextAsset("fast\n5\n5\n20\n") { name = "Broken" };
            Do("click Sample SelectSong", "run 2");

            Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void KeysAndButtonsTurnTheirLanesTrackSixtyDegreesOverFramesWhileTheStarTilts()
        {
            Do("click Sample SelectSong", "run 1", "key A", "run 2");
            Transform leftTrack = Find("LeftSystem").GetComponent<SystemController>().Track.transform;
            Transform leftStar = Find("LeftSystem").GetComponent<SystemController>().PlayerStar.transform;
            // Two frames after A is pressed, the left track is partway through its turn, strictly
            // between -1° and -59°, and the star is tilted about x.
            Assert.InRange(ZAngle(leftTrack), -59f, -1f);
            Assert.InRange(leftStar.localRotation.x, -0.39f, -0.01f);

            // RightArrow turns the right track to +60°. After 30 frames both turns have finished,
            // the left track stays at -60° and the star's tilt is back to zero.
            Do("key RightArrow", "run 30");
            Assert.Equal(-60f, ZAngle(leftTrack), 2);
            Assert.Equal(60f, ZAngle(Find("RightSystem").GetComponent<SystemController>().Track.transform), 2);
            Assert.Equal(0f, leftStar.localRotation.x, 3);

            // TurnRight on the left buttons turns the left track back by 60°, to 0.
            Do("click LeftButtons TurnRight", "run 30");
            Assert.Equal(0f, ZAngle(leftTrack), 2);
        }

        [Fact]
        public void TouchControllersTurnFromTapsAndSwipesInTheirLanesStrip()
        {
            Play("Arcade");
            // One tap controller and one swipe controller are built directly, with true and false,
            // and each is updated by hand after the frame that runs with the queued touches.
            TapTouchInputController tap = new TapTouchInputController(true);
            SwipeTouchInputController swipe = new SwipeTouchInputController(false);

            // A touch beginning at x = 100 must read as Left and show TapRectangle1; a touch at x
            // = 900 moving 10 pixels leftward must read as Right for the swipe controller.
            Input.QueueTouch(new Touch { position = new Vector2(100, 0), phase = TouchPhase.Began });
            Input.QueueTouch(new Touch { position = new Vector2(900, 0), deltaPosition = new Vector2(-10, 0), phase = TouchPhase.Moved });
            Do("run 1");
            tap.Update();
            swipe.Update();

            Assert.Equal(PossibleHorizontalRotations.Left, tap.GetCurrentTrackRotationState());
            Assert.True(Shown("TapRectangle1"));
            Assert.Equal(PossibleHorizontalRotations.Right, swipe.GetCurrentTrackRotationState());
        }

        [Fact]
        public void PickupsGiveScoreMultiplierShieldTimeSlowAndBombs()
        {
            Play("Arcade");
            // The 600 points put the run at level 2 with its 2x multiplier before any pickup is
            // taken.
            Game.AddScore(600);
            Do("run 1");
            // The camera's height is recorded so the test can see the multiplier pickup shake it.
            float cameraY = Camera.main.transform.position.y;

            GameObject cube = DropOnStar(Prefabs.ScoreCubePrefab);
            DropOnStar(Prefabs.MulitplierPrefab, "RightSystem");
            float before = Game.CurrentScore;
            Do("run 1");
            Assert.False(cube.activeSelf);
            // The cube on the left star is taken within one frame and deactivated, adding at least
            // twice ScorePerScoreCube under the 2x multiplier.
            Assert.True(Game.CurrentScore - before >= 2 * ArcadeModeSettings.GetInstance().ScorePerScoreCube);
            Do("run 1");
            // The multiplier pickup on the right star raises 2x to 2.5x.
            Assert.Equal("2.5x", TextOf("MultiplierNumber"));
            Assert.NotEqual(cameraY, Camera.main.transform.position.y);

            DropOnStar(Prefabs.ShieldPrefab);
            DropOnStar(Prefabs.TimeSlowPrefab, "RightSystem");
            Do("run 1", "run 1");
            Assert.True(Game.IsBuffActive(PlayerBuff.Shield));
            Assert.True(Game.IsBuffActive(PlayerBuff.TimeSlowm));
            Assert.True(Shown("ShieldBubble"));

            // The first five left rings are kept and shown to hold entities, so the test can check
            // that the bomb clears them all and leaves exactly one BombExplosion.
            TrackEntityRing[] leftRings = Find("LeftSystem").GetComponentsInChildren<TrackEntityRing>().Take(5).ToArray();
            Assert.NotEmpty(leftRings.SelectMany(ring => ring.GetComponentsInChildren<TrackEntity>()));
            DropOnStar(Prefabs.BombPrefab);
            Do("run 1");
            Assert.Equal(1, Count<BombExplosion>());
            Assert.Empty(leftRings.SelectMany(ring => ring.GetComponentsInChildren<TrackEntity>()));
        }

        [Fact]
        public void TheMagnetCollectsCubesBesideTheStarOnlyWithTheUpgrade()
        {
            Play("Arcade");
            // The cube lies 1.2 to the side of the star; without the upgrade it stays, and at
            // score cube level 15 the magnet takes it within one frame.
            GameObject cube = DropOnStar(Prefabs.ScoreCubePrefab, "LeftSystem", 1.2f);
            Do("run 1");
            Assert.True(cube.activeSelf);

            BuyUpTo(UpgradableItems.ScoreCube, 15);
            cube = DropOnStar(Prefabs.ScoreCubePrefab, "LeftSystem", 1.2f);
            Do("run 1");
            Assert.False(cube.activeSelf);
        }

        [Fact]
        public void AnObstacleHitEndsTheRunSavesAndPostsTheHighScore()
        {
            // The leaderboard is initialised first so that the final score can be posted and then
            // fetched back.
            GameModeManager.Leaderboard.Init();
            Play("Arcade");
            Game.AddScore(1000);
            // Obstacles on both stars end the run within a frame of adding 1000 points, and the
            // final score must fall between 1000 and 1100.
            DropOnStar(Prefabs.ObstaclePrefab);
            DropOnStar(Prefabs.ObstaclePrefab, "RightSystem");
            Do("run 1");

            Assert.True(Game.IsGameover);
            Assert.True(Shown("GameOverScreen"));
            Assert.True(Shown("NewHighScore"));
            int finalScore = int.Parse(TextOf("FinalScore"));
            Assert.InRange(finalScore, 1000, 1100);
            // The currency gained is ShopSettings' conversion of the final score, and it must be
            // both shown and saved.
            int currency = ShopSettings.GetCurrencyFromScore(finalScore);
            Assert.Equal(currency.ToString(), TextOf("CurrencyGain"));
            // Clearing the manager makes the checks below read a fresh GameSaveManager, so they
            // show that the run's results were saved.
            SetStatic(typeof(GameSaveManager), "instance", null);
            Assert.Equal(finalScore, Save.GetModeSpecificHighScore(GameModes.Arcade));
            Assert.Equal(currency, Save.ArcadeModeCurrency);

            List<ILeaderboardEntry> posted = null;
            // Single requires exactly one posted entry, holding the final score.
            GameModeManager.Leaderboard.FetchScores(scores => posted = scores);
            Assert.Equal(finalScore, posted.Single().Score);
        }

        [Fact]
        public void EscapePausesAndResumesButResumeIsRefusedAfterGameOver()
        {
            Play("Classic");
            AudioSource music = Find("MusicPlayer").GetComponent<AudioSource>();
            // The first Escape shows the menu, sets the time scale to 0 and stops the music, and a
            // second Escape undoes all three.
            Do("key Escape", "run 2");
            Assert.True(Shown("PauseMenu"));
            Assert.Equal(0f, Time.timeScale);
            Assert.False(music.isPlaying);

            Do("key Escape", "run 2");
            Assert.False(Shown("PauseMenu"));
            Assert.Equal(1f, Time.timeScale);
            Assert.True(music.isPlaying);

            DropOnStar(Prefabs.ObstaclePrefab);
            // After an obstacle ends the run, Escape still shows the pause menu, and clicking
            // Resume must leave time stopped and the menu shown.
            Do("run 1", "key Escape", "run 1", "click PauseMenu Resume", "run 1");
            Assert.Equal(0f, Time.timeScale);
            Assert.True(Shown("PauseMenu"));
        }

        [Fact]
        public void ShopSlidesShowsItemsAndSellsOnlyWhatIsAffordable()
        {
            Play("Arcade");
            // Thirty frames after ShowMenu, the shop has slid to y = 0.
            Do("click ShopMenu ShowMenu", "run 30");
            Assert.Equal(0f, Find("ShopMenu").transform.localPosition.y);
            // With no currency, the score cube costs 100 and the multiplier is locked, so its
            // purchase click is refused as not interactable.
            Assert.Equal("100", TextOf("ScoreCubePrice"));
            Assert.Equal("+ CHANCE", TextOf("ScoreCubeDescription"));
            Assert.Equal("Unavailable", TextOf("MultiplierPrice"));
            Assert.Equal("LOCKED \nUNTIL 5K", TextOf("MultiplierLocked"));
            Assert.Contains("not interactable", Refused("click ShopItemMultiplier Purchase"));

            Do("click ShopItemScoreCube Purchase", "run 1");
            // The purchase made without currency leaves progress at 1, the same level a fresh save
            // starts at.
            Assert.Equal(1, Save.GetUpgradeProgress(UpgradableItems.ScoreCube));

            // With 130 added, the 100 purchase goes through: progress reaches 2, 30 is left and
            // the next level costs 150.
            Save.IncreaseCurrency(130);
            Do("click ShopItemScoreCube Purchase", "run 1");
            Assert.Equal(2, Save.GetUpgradeProgress(UpgradableItems.ScoreCube));
            Assert.Equal("30", TextOf("Currency"));
            Assert.Equal("150", TextOf("ScoreCubePrice"));
            // At progress 2 the mask sits at -13 times ProgressMaskXOffsetPerBar.
            Assert.Equal(-13 * ShopSettings.ProgressMaskXOffsetPerBar, Find("ScoreCubeProgressMask").transform.localPosition.x);

            Do("click ShopMenu HideMenu", "run 30");
            Assert.Equal(ShopSettings.ShopMenuOffYPosition, Find("ShopMenu").transform.localPosition.y);
        }

        [Fact]
        public void SaveFileKeepsProgressAcrossRunsAndAnUnreadableFileIsReplaced()
        {
            Save.IncreaseCurrency(75);
            Save.UpgradeItem(UpgradableItems.ScoreCube);
            Save.UpdateScore(GameModes.Classic, 1234);
            Save.Save();
            SetStatic(typeof(GameSaveManager), "instance", null);

            // The fresh manager must read back 75 less the upgrade's 100, which is -25, along with
            // progress 2 and the classic score of 1234.
            Assert.Equal(75 - 100, Save.ArcadeModeCurrency);
            Assert.Equal(2, Save.GetUpgradeProgress(UpgradableItems.ScoreCube));
            Assert.Equal(1234, Save.GetModeSpecificHighScore(GameModes.Classic));

            // After three arbitrary bytes overwrite the file, a fresh manager must fall back to 0
            // currency, progress 1 and score 0, and write a longer file in its place.
            File.WriteAllBytes(GeneralSettings.Paths.SaveFilePath, new byte[] { 1, 2, 3 });
            SetStatic(typeof(GameSaveManager), "instance", null);
            Assert.Equal(0, Save.ArcadeModeCurrency);
            Assert.Equal(1, Save.GetUpgradeProgress(UpgradableItems.ScoreCube));
            Assert.Equal(0, Save.GetModeSpecificHighScore(GameModes.Rhythm));
            Assert.True(new FileInfo(GeneralSettings.Paths.SaveFilePath).Length > 3);
        }

        [Fact]
        public void LeaderboardSceneKeepsThePlaceholderWithoutScoresAndItsButtonsNavigate()
        {
            SceneManager.LoadScene(GeneralSettings.SceneNames.LeaderboardSceneName);
            Do("run 1");
            // Loaded straight from the title scene with no scores fetched, the leaderboard shows
            // only its placeholder.
            Assert.True(Shown("PlaceholderScoresPanel"));
            Assert.False(Shown("ScoresPanelLeft"));

            // BackButton leads to the play scene, and from there ToLeaderboards and then
            // MainMenuButton lead back to the title scene.
            Do("click LeaderboardController BackButton", "run 1");
            Assert.Equal("PlayScene", SceneManager.GetActiveScene().name);
            Do("click GameController ToLeaderboards", "run 1", "click LeaderboardController MainMenuButton", "run 1");
            Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void FacebookLoginFillsThePlayersNameAndServerScore()
        {
            Do("click FacebookManager FacebookLogin", "run 1");
            Assert.Equal("Alex", GameStats.PlayerName);

            // A score posted under the logged-in name is read back into GameStats.HighScore by the
            // second login.
            GameModeManager.Leaderboard.PostScore("Alex", 4321);
            GameStats.HighScore = 0;
            Do("click FacebookManager FacebookLogin", "run 1");
            Assert.Equal(4321, GameStats.HighScore);
        }

        [Fact]
        public void MockLeaderboardServesSamplesAndKeepsPostedScores()
        {
            MockLeaderboard leaderboard = new MockLeaderboard();
            leaderboard.PostScore("Zed", 42);
            List<ILeaderboardEntry> scores = null;
            leaderboard.FetchScores(s => scores = s);

            // A new MockLeaderboard holds six sample entries, the first named Nora, and the posted
            // score is added last, which makes seven.
            Assert.Equal(7, scores.Count);
            Assert.Equal("Nora", scores[0].DisplayName);
            Assert.Equal(42, scores.Last().Score);
            Assert.True(leaderboard.isConnected());
        }

        [Fact]
        public void PlaySceneRestartsAndReturnsToTheMenu()
        {
            Play("Classic");
            GameController first = Game;
            DropOnStar(Prefabs.ObstaclePrefab);
            Do("run 1", "click GameController RestartGame", "run 1");
            // Restarting after a game over must create a new GameController, reset the time scale
            // to 1 and clear the game-over state.
            Assert.NotSame(first, Game);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Game.IsGameover);

            Do("click GameController ReturnToMenu", "run 1");
            Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
            // ReturnToMenu leads back to the title scene with its GameModeManager active.
            Assert.True(Shown("GameModeManager"));
        }

        [Fact]
        public void EffectsRunInTheirScenes()
        {
            Material ripple = Find("Ripple").GetComponent<MeshRenderer>().material;
            Do("run 60");
            // The ripple fades from its starting alpha of 0.8 to between 0.3 and 0.5 after 60
            // frames and is gone 70 frames later.
            Assert.InRange(ripple.color.a, 0.3f, 0.5f);
            Do("run 70");
            Assert.DoesNotContain(EngineHost.Objects, o => o.name == "Ripple");

            Do("click Sample SelectSong", "run 30");
            // Once the rhythm run has started, the animator speed must equal 0.75 / (3.3 / 11.5),
            // about 2.614, to three places.
            Assert.Equal(0.75f / (3.3f / 11.5f), Find("MusicBars").GetComponent<Animator>().speed, 3);
            Assert.Equal(0, Count<ScreenFlash>());
            BackgroundStar[] stars = UnityEngine.Object.FindObjectsOfType<BackgroundStar>();
            // Between 5 and 30 background stars must exist; within one frame the first moves down,
            // and its sprite is off.
            Assert.InRange(stars.Length, 5, 30);
            Vector3 place = stars[0].transform.localPosition;
            Do("run 1");
            Assert.True(stars[0].transform.localPosition.y < place.y);
            Assert.False(stars[0].GetComponent<SpriteRenderer>().enabled);

            // A bomb effect at (1, 2, 3) makes exactly one explosion, at x = 1 and with scale
            // above zero after a frame, and it is gone 30 frames later.
            EffectController.GetInstance().BombEffect(new Vector3(1, 2, 3));
            Do("run 1");
            BombExplosion explosion = UnityEngine.Object.FindObjectsOfType<BombExplosion>().Single();
            Assert.Equal(1f, explosion.transform.position.x);
            Assert.True(explosion.transform.localScale.x > 0);
            Do("run 30");
            Assert.Equal(0, Count<BombExplosion>());
        }
    }
}

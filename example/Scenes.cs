/*
 * Registers a builder for each of the title, play and leaderboard scenes with EngineHost, and each
 * builder creates that scene's GameObjects and components by hand, filling their public fields.
 * Register also sets Application.dataPath to the nearest src/Assets folder when UNITY_DATA_PATH is
 * unset, and it is called before any scene loads, as the tests do. Every object comes from Make,
 * which can attach a parent, or from Label, which adds a Text. The play scene builds each side
 * with MakeSystem and hangs its prefab templates under one inactive holder, from which Instantiate
 * copies are made during play.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Effects;
using Assets.Scripts.GameSettings;
using Assets.Scripts.Input;
using Assets.Scripts.TrackObjects;
using Assets.Scripts.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds each scene's objects with their public fields wired, as the editor's scenes hold
    /// them. Prefab templates sit under an inactive holder, so they never update or collide.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// The lane under the star lies at this height above the track's axis.
        /// </summary>
        private const float LaneHeight = 1.4f;

        public static void Register()
        {
            // The folder is searched only when the environment gives no data path; a set
            // UNITY_DATA_PATH leaves Application.dataPath untouched here.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_DATA_PATH")))
            {
                Application.dataPath = FindAssets();
            }
            // Each scene name from GeneralSettings is bound to the static builder below that
            // creates its objects.
            EngineHost.RegisterScene(GeneralSettings.SceneNames.TitleSceneName, BuildTitleScene);
            EngineHost.RegisterScene(GeneralSettings.SceneNames.PlaySceneName, BuildPlayScene);
            EngineHost.RegisterScene(GeneralSettings.SceneNames.LeaderboardSceneName, BuildLeaderboardScene);
        }

        /// <summary>
        /// src/Assets, looked for upward from the program and from the working folder.
        /// </summary>
        private static string FindAssets()
        {
            // The program's own folder is tried before the working folder, and for each one every
            // ancestor up to the root is checked, so the nearest src/Assets wins; starting at
            // /repo/bin/Debug, it checks /repo/bin/Debug/src/Assets, then /repo/bin/src/Assets,
            // then /repo/src/Assets.
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string assets = Path.Combine(dir.FullName, "src", "Assets");
                    if (Directory.Exists(assets))
                    {
                        return assets;
                    }
                }
            }
            // With no match in either chain, the current dataPath is returned, so Register leaves
            // it as it was.
            return Application.dataPath;
        }

        private static void BuildTitleScene()
        {
            Make("GameModeManager").AddComponent<GameModeManager>();
            string songs = GeneralSettings.Paths.SongsFolderPath;
            // A missing songs folder gives no buttons instead of an exception, and the files are
            // sorted by path so that each chart keeps the same button position from run to run.
            string[] charts = Directory.Exists(songs) ? Directory.GetFiles(songs, "*.txt").OrderBy(f => f).ToArray() : new string[0];
            for (int i = 0; i < charts.Length; i++)
            {
                string chartName = Path.GetFileNameWithoutExtension(charts[i]);
                GameObject button = Make(chartName);
                // Buttons stack downward from the first item's y by one item height each, so the
                // third chart (i = 2) sits at first minus twice the height.
                button.transform.localPosition = new Vector3(0, GeneralSettings.UI.SongSelectionFirstItemYPosition - i * GeneralSettings.UI.SongSelectionUIHeight, 0);
                SongDifficultyUI song = button.AddComponent<SongDifficultyUI>();
                // The file name without its extension names the button, its label, the chart and
                // the clip, so a chart file Sample.txt becomes the object Sample that the tests
                // click.
                song.Text = Label(chartName + "Label", button, chartName);
                // The whole chart text is read now, while the scene is built, not when the song is
                // chosen.
                song.DifficultyFile = new TextAsset(File.ReadAllText(charts[i])) { name = chartName };
                song.Song = new AudioClip(chartName);
            }
            Make("FacebookManager").AddComponent<FacebookManager>();
            GameObject ripple = Make("Ripple");
            // The ripple's material starts at alpha 0.8; the effects test expects it between 0.3
            // and 0.5 after 60 frames and the object gone after 130.
            ripple.AddComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 0.8f);
            Ripple rippleEffect = ripple.AddComponent<Ripple>();
            rippleEffect.Duration = 2f;
            rippleEffect.ExpandVelocity = 1.01f;
        }

        private static void BuildPlayScene()
        {
            GameObject camera = Make("Main Camera");
            // The MainCamera tag is what lets Camera.main, which the tests read, find this camera.
            camera.tag = "MainCamera";
            camera.transform.localPosition = new Vector3(0, 3, -10);
            camera.AddComponent<Camera>();
            camera.AddComponent<VerticleDecayingShaking>();

            GameObject prefabManagerObject = Make("PrefabManager");
            prefabManagerObject.tag = GeneralSettings.Tags.PrefabManagerTag;
            GameObject prefabs = Make("Prefabs", prefabManagerObject);
            // The holder is deactivated before any template is added. Copies made with Instantiate
            // have no parent, so they run while their templates here do not.
            prefabs.SetActive(false);
            PrefabManager prefabManager = prefabManagerObject.AddComponent<PrefabManager>();
            prefabManager.ObstaclePrefab = MakeObstaclePrefab(prefabs);
            prefabManager.ScoreCubePrefab = MakeTrackPrefab<TrackScorePickup>("ScoreCube", prefabs);
            // Of the pickup templates only the score cube gets a tag, and it is set after
            // MakeTrackPrefab returns.
            prefabManager.ScoreCubePrefab.tag = GeneralSettings.Tags.TrackScorePickupTag;
            prefabManager.MulitplierPrefab = MakeTrackPrefab<TrackMultiplierPickup>("Multiplier", prefabs);
            prefabManager.ShieldPrefab = MakeTrackPrefab<TrackShieldPickup>("Shield", prefabs);
            prefabManager.TimeSlowPrefab = MakeTrackPrefab<TrackTimeSlowPickup>("TimeSlow", prefabs);
            prefabManager.BombPrefab = MakeTrackPrefab<TrackBombPickup>("Bomb", prefabs);
            GameObject explosion = Make("BombExplosion", prefabs);
            explosion.tag = GeneralSettings.Tags.BombExplosionTag;
            // The explosion template starts at zero scale; the effects test expects a copy to grow
            // above zero after one frame and to be gone 30 frames later.
            explosion.transform.localScale = Vector3.zero;
            explosion.AddComponent<BombExplosion>();
            prefabManager.BombExplosionPrefab = explosion;

            GameController gameController = Make("GameController").AddComponent<GameController>();
            // The four HUD labels start empty, and the tests read them by these names once the
            // game has written to them.
            gameController.LevelNumberTextField = Label("LevelNumber", gameController.gameObject, string.Empty);
            gameController.MultiplierNumberTextField = Label("MultiplierNumber", gameController.gameObject, string.Empty);
            gameController.ScoreNumberTextField = Label("ScoreNumber", gameController.gameObject, string.Empty);
            gameController.HighScoreNumberTextField = Label("HighScoreNumber", gameController.gameObject, string.Empty);
            // The two sides sit 4 units either side of the centre, and the same offset is copied
            // into each SystemController.
            gameController.SystemControllerLeft = MakeSystem("LeftSystem", -4f);
            gameController.SystemControllerRight = MakeSystem("RightSystem", 4f);

            // Each button controller learns its side only from IsSystemLeft; clicking TurnRight on
            // LeftButtons turns the left track.
            Make("LeftButtons").AddComponent<ButtonInputController>().IsSystemLeft = true;
            Make("RightButtons").AddComponent<ButtonInputController>().IsSystemLeft = false;

            GameObject music = Make("MusicPlayer");
            // The music source starts with a clip named Theme, and the rhythm test later expects
            // the chosen chart's clip on this same source.
            music.AddComponent<AudioSource>().clip = new AudioClip("Theme");
            music.AddComponent<MusicPlayerController>();
            GameObject musicBars = Make("MusicBars");
            musicBars.AddComponent<Animator>();
            musicBars.AddComponent<MusicBars>();

            // The flash template, a Text at alpha 0.6, lies under the inactive holder, so only the
            // copies that EffectController.ScreenFlash makes are seen.
            GameObject flash = Make("ScreenFlash", prefabs);
            flash.AddComponent<Text>().color = new Color(1, 1, 1, 0.6f);
            flash.AddComponent<ScreenFlash>();
            // The effect controller is handed the flash template directly instead of through
            // PrefabManager.
            Make("EffectController").AddComponent<EffectController>().ScreenFlashPrefab = flash;

            GameObject star = Make("BackgroundStar", prefabs);
            // The star template sits at (0, 10, 50) with an angle offset of 30 and x and y bounds
            // of 20 and -10, and every copy starts from these values.
            star.transform.localPosition = new Vector3(0, 10, 50);
            star.AddComponent<SpriteRenderer>();
            BackgroundStar backgroundStar = star.AddComponent<BackgroundStar>();
            backgroundStar.DegreeOffset = 30;
            backgroundStar.XBoundry = 20;
            backgroundStar.YBoundry = -10;
            Make("BackgroundManager").AddComponent<BackgroundManager>().BackgroundStarPrefab = star;

            GameObject tapRectangles = Make("TapRectangleManager");
            TapRectangleManager tapRectangleManager = tapRectangles.AddComponent<TapRectangleManager>();
            // Four rectangles are made as children of the manager and assigned in order; the touch
            // test expects TapRectangle1 to show after a tap on the left.
            tapRectangleManager.Rectangle1 = MakeTapRectangle("TapRectangle1", tapRectangles);
            tapRectangleManager.Rectangle2 = MakeTapRectangle("TapRectangle2", tapRectangles);
            tapRectangleManager.Rectangle3 = MakeTapRectangle("TapRectangle3", tapRectangles);
            tapRectangleManager.Rectangle4 = MakeTapRectangle("TapRectangle4", tapRectangles);

            MakeShopMenu();
            MakeGameOverScreen();
            MakePauseMenu();
        }

        private static void BuildLeaderboardScene()
        {
            LeaderboardController leaderboard = Make("LeaderboardController").AddComponent<LeaderboardController>();
            // The placeholder carries a fixed login prompt, and the leaderboard test expects it
            // shown and the left scores panel hidden when no scores are there.
            leaderboard.PlaceholderScoresPanel = Make("PlaceholderScoresPanel", leaderboard.gameObject);
            Label("Placeholder", leaderboard.PlaceholderScoresPanel, "LOG IN WITH FACEBOOK TO SEE SCORES");
            // The left panel holds ranks 1 to 5 and the right ranks 6 to 10, because
            // MakeScoresPanel counts five up from the first rank.
            leaderboard.ScoresPanelLeft = MakeScoresPanel("ScoresPanelLeft", leaderboard.gameObject, 1);
            leaderboard.ScoresPanelRight = MakeScoresPanel("ScoresPanelRight", leaderboard.gameObject, 6);
        }

        /// <summary>
        /// One lane's side: its track, then its star, then the SystemController, so that the track
        /// moves before the system checks it in each frame.
        /// </summary>
        private static GameObject MakeSystem(string name, float xOffset)
        {
            GameObject system = Make(name);
            // Everything below is parented to this object, so it is placed relative to xOffset.
            system.transform.localPosition = new Vector3(xOffset, 0, 0);
            GameObject track = Make("Track", system);
            Track trackClass = track.AddComponent<Track>();
            trackClass.TrackBase = Make("TrackBase", track);

            GameObject shadow = Make("Shadow", system);
            // The shadow sits 0.1 above the side's origin and 2.9 behind it on z. It is handed to
            // the star controller instead of being parented to the star.
            shadow.transform.localPosition = new Vector3(0, 0.1f, -2.9f);
            GameObject playerStar = Make("PlayerStar", system);
            playerStar.tag = GeneralSettings.Tags.PlayerTag;
            // The star's own box is 0.5 on a side and its MagnetHitbox child is 2 on a side, so
            // the magnet reaches four times as far from the star in each direction.
            playerStar.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 0.5f);
            GameObject magnet = Make("MagnetHitbox", playerStar);
            magnet.tag = GeneralSettings.Tags.PlayerMagnetColliderTag;
            magnet.AddComponent<Collider>().size = new Vector3(2f, 2f, 2f);
            PlayerStarController star = playerStar.AddComponent<PlayerStarController>();
            star.Amplitude = 0.1f;
            star.PeriodConstant = 3f;
            star.MaxSpinningVelocity = 300f;
            star.PlayerShadow = shadow;
            // Besides its bob amplitude of 0.1, period constant of 3 and spin cap of 300, the star
            // controller gets a ShieldBubble child, which the pickup test expects shown once a
            // shield is taken.
            star.PlayerShieldBubble = Make("ShieldBubble", playerStar);

            SystemController systemController = system.AddComponent<SystemController>();
            // The system controller is wired to the star and track GameObjects, not to their
            // components, and it keeps its own copy of the x offset.
            systemController.PlayerStar = playerStar;
            systemController.Track = track;
            systemController.SystemXOffset = xOffset;
            return system;
        }

        private static GameObject MakeObstaclePrefab(GameObject prefabs)
        {
            GameObject obstacle = MakeTrackPrefab<TrackObstacle>("Obstacle", prefabs);
            // Instantiate carries this tag to every copy, and the tests drop such copies on a star
            // to end a run.
            obstacle.tag = GeneralSettings.Tags.TrackObstacleTag;
            TrackObstacle trackObstacle = obstacle.GetComponent<TrackObstacle>();
            trackObstacle.LeftIndicator = Make("LeftIndicator", obstacle);
            // Both lane indicators start inactive, so every obstacle copy begins with them hidden.
            trackObstacle.LeftIndicator.SetActive(false);
            trackObstacle.RightIndicator = Make("RightIndicator", obstacle);
            trackObstacle.RightIndicator.SetActive(false);
            // Two separate blank materials are made, so open and closed lanes never share one
            // Material object.
            trackObstacle.OpenLaneMaterial = new Material();
            trackObstacle.CloseLaneMaterial = new Material();
            return obstacle;
        }

        /// <summary>
        /// Placed at lane 0, which lies under the star while the track is not turned.
        /// </summary>
        private static GameObject MakeTrackPrefab<T>(string name, GameObject prefabs) where T : TrackEntity
        {
            GameObject prefab = Make(name, prefabs);
            // Every track template starts at y = LaneHeight (1.4) with a default Collider and the
            // TrackEntity subtype T, and callers add any tag afterwards.
            prefab.transform.localPosition = new Vector3(0, LaneHeight, 0);
            prefab.AddComponent<Collider>();
            prefab.AddComponent<T>();
            return prefab;
        }

        private static GameObject MakeTapRectangle(string name, GameObject parent)
        {
            GameObject rectangle = Make(name, parent);
            rectangle.AddComponent<TapRectangle>();
            return rectangle;
        }

        /// <summary>
        /// The shop starts off screen.
        /// </summary>
        private static void MakeShopMenu()
        {
            GameObject shop = Make("ShopMenu");
            // The shop starts at ShopSettings.ShopMenuOffYPosition; the shop test expects it at y
            // = 0 after ShowMenu and back here after HideMenu.
            shop.transform.localPosition = new Vector3(0, ShopSettings.ShopMenuOffYPosition, 0);
            ShopMenu shopMenu = shop.AddComponent<ShopMenu>();
            shopMenu.CurrencyTextField = Label("Currency", shop, string.Empty);
            // One entry is made for each value of UpgradableItems, named ShopItem plus the value's
            // name, such as ShopItemScoreCube.
            foreach (UpgradableItems item in Enum.GetValues(typeof(UpgradableItems)))
            {
                GameObject entry = Make("ShopItem" + item, shop);
                entry.AddComponent<Button>();
                ShopMenuItemUI itemUI = entry.AddComponent<ShopMenuItemUI>();
                // The enum's integer value serves as the item's upgrade ID.
                itemUI.UpgradeID = (int)item;
                itemUI.WhiteTextColor = Color.white;
                itemUI.RedTextColor = Color.red;
                // The entry object itself serves as the item's button overlay.
                itemUI.ButtonOverlay = entry;
                GameObject mask = Make(item + "ProgressMask", entry);
                // The bar is a child of its mask, and the mask, not the bar, is stored on the
                // item; the shop test reads the mask's x position after purchases.
                mask.AddComponent<ProgressBarMask>().ActualBar = Make(item + "ProgressBar", mask);
                itemUI.ProgressBarMask = mask;
                // The name label holds fixed text, the value's name in upper case, and is not
                // stored on the item. Price, description and locked labels start empty, and the
                // shop test finds them filled.
                Label(item + "Name", entry, item.ToString().ToUpperInvariant());
                itemUI.PriceTextField = Label(item + "Price", entry, string.Empty);
                itemUI.DescriptionTextField = Label(item + "Description", entry, string.Empty);
                itemUI.LockedText = Label(item + "Locked", entry, string.Empty);
            }
        }

        private static void MakeGameOverScreen()
        {
            GameObject screen = Make("GameOverScreen");
            Label("GameOverTitle", screen, "GAME OVER");
            GameOverScreen gameOver = screen.AddComponent<GameOverScreen>();
            gameOver.FinalScoreField = Label("FinalScore", screen, string.Empty);
            // The new-high-score text is fixed here, and the obstacle test expects it shown after
            // a run that beats the saved score.
            gameOver.NewHighScoreText = Label("NewHighScore", screen, "NEW HIGH SCORE!");
            gameOver.RewardItems = Make("RewardItems", screen);
            // The currency label is a child of RewardItems, so deactivating RewardItems hides it
            // as well.
            gameOver.CurrencyGainField = Label("CurrencyGain", gameOver.RewardItems, string.Empty);
            gameOver.ShopDropdownButton = Make("ShopDropdownButton", screen);
            gameOver.ShopDropdownButton.AddComponent<Button>();
            Label("ShopDropdownLabel", gameOver.ShopDropdownButton, "SHOP");
        }

        private static void MakePauseMenu()
        {
            GameObject menu = Make("PauseMenu");
            menu.tag = GeneralSettings.Tags.PauseMenuTag;
            Label("PauseTitle", menu, "PAUSED");
            PauseMenu pauseMenu = menu.AddComponent<PauseMenu>();
            // The continue control is a plain Text label, not a Button.
            pauseMenu.ContinueButton = Label("ContinueButton", menu, "CONTINUE");
        }

        /// <summary>
        /// Five rows, each with rank, name and score Texts in that order.
        /// </summary>
        private static GameObject MakeScoresPanel(string name, GameObject parent, int firstRank)
        {
            GameObject panel = Make(name, parent);
            // With firstRank 6 the rows are Row6 to Row10; each rank label shows its number, and
            // name and score start as a dash.
            for (int rank = firstRank; rank < firstRank + 5; rank++)
            {
                GameObject row = Make("Row" + rank, panel);
                Label("Row" + rank + "Rank", row, rank.ToString());
                Label("Row" + rank + "Name", row, "-");
                Label("Row" + rank + "Score", row, "-");
            }
            return panel;
        }

        private static GameObject Make(string name, GameObject parent = null)
        {
            GameObject gameObject = new GameObject(name);
            if (parent != null)
            {
                // Passing false keeps the new object's local position, rotation and scale, so it
                // starts at its parent's origin instead of the world origin.
                gameObject.transform.SetParent(parent.transform, false);
            }
            return gameObject;
        }

        private static GameObject Label(string name, GameObject parent, string text)
        {
            GameObject label = Make(name, parent);
            label.AddComponent<Text>().text = text;
            return label;
        }
    }
}

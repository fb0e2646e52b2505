/*
 * Groups the game's fixed tuning values, Unity tag and scene names, file paths and input bindings
 * into nested static classes, each value exposed as a get-only property. Most getters return
 * literals, so nothing at run time can change them; the paths are rebuilt from Unity's Application
 * folders on each read. Controls is the only part with logic: it maps a side flag to a pair of
 * keys and to a horizontal strip of the screen, and checks the active scene name against
 * SceneNames to widen that strip on the title screen. The Facebook permission lists are rebuilt on
 * every read.
 */
namespace Assets.Scripts.GameSettings
{
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public static class GeneralSettings
    {
        public static class PickupCosmetics
        {
            public static float RotationSpeed
            {
                get
                {
                    return -150;
                }
            }

            public static float BombExplosionRadius
            {
                get
                {
                    return 80;
                }
            }

            public static float BombExplosionExpansionRate
            {
                get
                {
                    return 200;
                }
            }
        }

        public static class Track
        {
            public static float RotationSpeed
            {
                get
                {
                    return 750;
                }
            }

            public static float SpawnTriggerZPosition
            {
                get
                {
                    return 120;
                }
            }

            public static float InitialSpawnZPosition
            {
                get
                {
                    return 0;
                }
            }

            public static float DistanceBetweenObstacleRings
            {
                get
                {
                    return 3.3f;
                }
            }

            public static float DespawnTriggerZPosition
            {
                get
                {
                    return -10;
                }
            }
        }

        public static class Controls
        {
            /// <summary>
            /// Minimum horizontal finger movement per frame, in screen pixels as
            /// Touch.deltaPosition reports it, that the swipe controller counts as a swipe; it
            /// compares the absolute value, so 3 applies in both directions.
            /// </summary>
            public static float RegistrationThreshold
            {
                get
                {
                    return 3;
                }
            }

            /// <summary>
            /// Seconds a swipe direction stays blocked after it registers; the swipe controller
            /// counts it down by Time.deltaTime each frame.
            /// </summary>
            public static float Cooldown
            {
                get
                {
                    return 0.15f;
                }
            }

            /// <summary>
            /// The left-side player gets A and D and the other side the arrow keys, so two keyboard
            /// controllers can share one keyboard.
            /// </summary>
            public static KeyCode GetLeftRotationButton(bool isSystemLeft)
            {
                if (isSystemLeft)
                {
                    return KeyCode.A;
                }

                return KeyCode.LeftArrow;
            }

            public static KeyCode GetRightRotationButton(bool isSystemLeft)
            {
                if (isSystemLeft)
                {
                    return KeyCode.D;
                }

                return KeyCode.RightArrow;
            }

            /// <summary>
            /// Together with GetRightScreenBoundary this splits the screen into halves: the left
            /// side gets [0, width/2] and the right side [width/2, width], so a 1280-pixel screen
            /// gives 0-640 and 640-1280. In the title scene both sides get the full width.
            /// Screen.width is read at call time, so a caller that stores the result keeps the
            /// width seen then.
            /// </summary>
            public static int GetLeftScreenBoundary(bool isSystemLeft)
            {
                if (isSystemLeft || SceneManager.GetActiveScene().name == SceneNames.TitleSceneName)
                {
                    return 0;
                }

                return Screen.width / 2;
            }

            public static int GetRightScreenBoundary(bool isSystemLeft)
            {
                if (!isSystemLeft || SceneManager.GetActiveScene().name == SceneNames.TitleSceneName)
                {
                    return Screen.width;
                }

                return Screen.width / 2; 
            }
        }

        /// <summary>
        /// Code that compares these strings with Unity tags needs them to match the project's tag
        /// names exactly, case included.
        /// </summary>
        public static class Tags
        {
            public static string EffectControllerTag
            {
                get
                {
                    return "EffectController";
                }
            }

            public static string PlayerMagnetColliderTag
            {
                get
                {
                    return "MagnetHitbox";
                }
            }

            public static string CanvasTag
            {
                get
                {
                    return "Canvas";
                }
            }

            public static string TrackObstacleTag
            {
                get
                {
                    return "TrackObstacle";
                }
            }

            public static string TrackScorePickupTag
            {
                get
                {
                    return "TrackScorePickup";
                }
            }

            public static string PauseMenuTag
            {
                get
                {
                    return "PauseMenu";
                }
            }

            public static string PlayerTag
            {
                get
                {
                    return "Player";
                }
            }

            public static string BombExplosionTag
            {
                get
                {
                    return "BombExplosion";
                }
            }

            public static string PrefabManagerTag
            {
                get
                {
                    return "PrefabManager";
                }
            }
        }

        /// <summary>
        /// The screen-boundary methods compare the active scene's name with TitleSceneName using
        /// ==, so this string must match the scene's name exactly.
        /// </summary>
        public static class SceneNames
        {
            public static string TitleSceneName
            {
                get
                {
                    return "TitleScene";
                }
            }

            public static string PlaySceneName
            {
                get
                {
                    return "PlayScene";
                }
            }

            public static string LeaderboardSceneName
            {
                get
                {
                    return "Leaderboard";
                }
            }
        }

        public static class Paths
        {
            /// <summary>
            /// persistentDataPath is Unity's per-user writable data folder, and the full path is
            /// rebuilt from it on every read.
            /// </summary>
            public static string SaveFilePath
            {
                get
                {
                    return Application.persistentDataPath + "/save.dat";
                }
            }

            public static string SongsFolderPath
            {
                get
                {
                    // dataPath points into the game's own data folder, unlike the save file
                    // location.
                    return Application.dataPath + "/Songs";
                }
            }
        }

        public static class UI
        {
            public static float SongSelectionUIHeight
            {
                get
                {
                    return 100;
                }
            }

            public static float SongSelectionFirstItemYPosition
            {
                get
                {
                    return -300;
                }
            }

            public static float BackgroundStarSpawnInterval
            {
                get
                {
                    return 0.06f;
                }
            }

            public static float BackgroundStarBaseVelocity
            {
                get
                {
                    return 20;
                }
            }
        }

        public static class Effects
        {
            public static float ScreenFlashDuration
            {
                get
                {
                    return 0.3f;
                }
            }

            public static float TapRectangleVisibleDuration
            {
                get
                {
                    return 0.15f;
                }
            }

            public static float PickUpShakeAmplitude
            {
                get
                {
                    return 0.2f;
                }
            }

            public static float PickUpShakeDuration
            {
                get
                {
                    return 0.2f;
                }
            }

            /// <summary>
            /// Computed once when Effects is first used; Color is a struct, so the getter hands out
            /// a copy and callers cannot alter the stored default.
            /// </summary>
            private static Color defaultBackgroundColor = Utility.ColorExtension.CreateFromINT(147, 4, 4);
            public static Color DefaultBackgroundColor
            {
                get
                {
                    return defaultBackgroundColor;
                }
            }
        }

        public static class FacebookSettings
        {
            public static System.Collections.Generic.List<string> FacebookReadPermissions
            {
                get
                {
                    // Each read builds a new list, so a caller that adds or removes entries does
                    // not change what the next caller gets.
                    System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
                    result.Add("public_profile");
                    result.Add("user_friends");

                    return result;
                }
            }

            public static System.Collections.Generic.List<string> FacebookPublishPermissions
            {
                get
                {
                    System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
                    result.Add("publish_actions");

                    return result;
                }
            }
        }
    }
}

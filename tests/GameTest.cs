/*
 * Provides an xUnit base class that drives the game through EngineHost and typed commands. Its
 * constructor resets the engine, FB and the static game state, registers the scenes, loads the
 * title scene and runs one frame, so every test starts from the same state. Helpers find objects
 * by name, read labels, count components, drop prefab copies on a star, measure a track's turn and
 * buy upgrades. Because these tests share static state, the assembly attribute turns off parallel
 * test runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Scripts;
using Assets.Scripts.GameSettings;
using Assets.Scripts.Utility;
using Example;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts the program afresh on the title scene, with a new save folder, a seeded
    /// random source and nobody logged in.
    /// </summary>
    public abstract class GameTest
    {
        private readonly StringWriter output = new StringWriter();

        protected GameTest()
        {
            // Each test gets a fresh folder under the temp directory, named by a new Guid, so a
            // save written by one test is never found by another.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
            EngineHost.Reset();
            FB.Reset();
            GameModeManager.CurrentGameMode = GameModes.Arcade;
            // Nulls the private static field instance; the tests do the same later to see what a
            // fresh GameSaveManager reads.
            SetStatic(typeof(GameSaveManager), "instance", null);
            // A fixed seed of 7 makes GlobalRandom's draws repeat from run to run.
            SetStatic(typeof(GlobalRandom), "randomNumberGenerator", new System.Random(7));
            GameStats.HighScore = 0;
            GameStats.PlayerName = string.Empty;
            Scenes.Register();
            SceneManager.LoadScene(GeneralSettings.SceneNames.TitleSceneName);
            // One frame runs before the test body, and like every Do it must produce no error.
            Do("run 1");
        }

        protected static GameSaveManager Save
        {
            get { return GameSaveManager.GetInstance(); }
        }

        protected static GameController Game
        {
            get { return GameController.GetInstance(); }
        }

        protected static void SetStatic(Type type, string field, object value)
        {
            // If no private static field has that name, GetField returns null and the SetValue
            // call throws NullReferenceException.
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
        }

        /// <summary>
        /// Runs typed commands as a player would; none may answer with an error.
        /// </summary>
        protected void Do(params string[] commands)
        {
            // All commands write to one shared writer, so the check after the loop sees every
            // reply since the test began, including the constructor's.
            foreach (string command in commands)
            {
                Host.Execute(command, output);
            }
            Assert.DoesNotContain("error:", output.ToString());
        }

        protected string Refused(string command)
        {
            // Uses its own writer and skips the error check, so a command that is meant to fail
            // can run and its reply can be read.
            StringWriter refusal = new StringWriter();
            Host.Execute(command, refusal);
            return refusal.ToString();
        }

        protected void Play(string mode)
        {
            // Play("Classic") clicks SetClassicMode on the title scene's GameModeManager and then
            // runs one frame.
            Do("click GameModeManager Set" + mode + "Mode", "run 1");
        }

        protected static GameObject Find(string name)
        {
            // Last picks the newest object with that name, so the latest copy is found after a
            // scene reload; no match throws InvalidOperationException.
            return EngineHost.Objects.Last(o => o.name == name);
        }

        protected static string TextOf(string name)
        {
            return Find(name).GetComponent<Text>().text;
        }

        protected static bool Shown(string name)
        {
            // Gives false if the object or any of its ancestors is inactive.
            return Find(name).activeInHierarchy;
        }

        protected static int Count<T>() where T : Component
        {
            return UnityEngine.Object.FindObjectsOfType<T>().Length;
        }

        /// <summary>
        /// Puts a copy of a prefab where the side's star is, so they meet in the next frame.
        /// </summary>
        protected static GameObject DropOnStar(GameObject prefab, string system = "LeftSystem", float xShift = 0f)
        {
            GameObject copy = UnityEngine.Object.Instantiate(prefab);
            Vector3 star = Find(system).GetComponent<SystemController>().PlayerStar.transform.position;
            // The copy has no parent, so this is a world position; xShift moves it sideways, as
            // the magnet test does with 1.2.
            copy.transform.position = new Vector3(star.x + xShift, star.y, star.z);
            return copy;
        }

        protected static PrefabManager Prefabs
        {
            get { return PrefabManager.GetInstance(); }
        }

        /// <summary>
        /// The turn of a transform about the z axis, in degrees.
        /// </summary>
        protected static float ZAngle(Transform transform)
        {
            Quaternion q = transform.rotation;
            // For a turn about z alone, q = (0, 0, sin(θ/2), cos(θ/2)), so doubling atan2(z, w)
            // gives θ; a -60° turn has q.z ≈ -0.5 and q.w ≈ 0.866, giving -30°, which doubles to
            // -60°.
            return (float)(2 * Math.Atan2(q.z, q.w) * 180 / Math.PI);
        }

        protected static void BuyUpTo(UpgradableItems item, int level)
        {
            // The item's price is added before each upgrade so that each one is paid for. The loop
            // stops once progress reaches the level and does nothing if it is already there.
            while (Save.GetUpgradeProgress(item) < level)
            {
                Save.IncreaseCurrency(ShopSettings.GetItemPrice(item));
                Save.UpgradeItem(item);
            }
        }
    }
}

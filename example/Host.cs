/*
 * Turns each typed line into one command against the running game: click calls a parameterless
 * public method on a named active object's scripts, key queues a KeyCode with Input, run advances
 * the engine a given number of fixed frames, and show prints the active scene with its visible
 * texts. Execute is the single entry point. A command is chosen only when its word count and
 * arguments parse. Anything thrown while it runs comes out as an "error:" line on the output, so
 * the reading loop goes on.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The typed commands: click a button, press a key, run frames and show the screen.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Length of each frame that run steps, so run 60 advances one second of game time before
        /// EngineHost.Step applies Time.timeScale.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        public static void Execute(string line, TextWriter output)
        {
            // Empty entries are dropped, so repeated spaces add no words, and a blank line gives
            // zero words and is ignored without any output.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }
            try
            {
                // A known command with the wrong number of words, such as "click Play", falls
                // through to the unknown-command error.
                if (words[0] == "click" && words.Length == 3)
                {
                    Click(words[1], words[2]);
                }
                else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key) && key != KeyCode.None)
                {
                    Input.QueueKey(key);
                }
                else if (words[0] == "run" && words.Length == 2 && int.TryParse(words[1], out int frames) && frames >= 0)
                {
                    // "run 0" is accepted and steps nothing; a negative or non-numeric count falls
                    // through to the unknown-command error.
                    for (int i = 0; i < frames; i++)
                    {
                        EngineHost.Step(FrameTime);
                    }
                }
                else if (words[0] == "show" && words.Length == 1)
                {
                    Show(output);
                }
                else
                {
                    output.WriteLine("error: unknown command '" + line.Trim() + "'");
                }
            }
            catch (Exception e)
            {
                // Covers Click's own errors (no such object, button not interactable, no such
                // method) and any exception that game code raises during a frame.
                output.WriteLine("error: " + e.Message);
            }
        }

        /// <summary>
        /// Calls a public method without parameters on the named active object's scripts, as a
        /// button does; a button that is not interactable refuses the click.
        /// </summary>
        private static void Click(string objectName, string methodName)
        {
            // Objects lists live objects in creation order, so when several active objects share
            // the name, the newest one is clicked; inactive ones are skipped.
            GameObject target = EngineHost.Objects.LastOrDefault(o => o.name == objectName && o.activeInHierarchy);
            if (target == null)
            {
                throw new ArgumentException("no active object named '" + objectName + "'");
            }
            Button button = target.GetComponent<Button>();
            // Objects without a Button still take the click; only a Button with interactable false
            // refuses it.
            if (button != null && !button.interactable)
            {
                throw new InvalidOperationException("the button '" + objectName + "' is not interactable");
            }
            foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
            {
                // Type.EmptyTypes matches only the parameterless overload, and inherited public
                // methods count too. The first script in component order that has such a method is
                // the only one invoked.
                MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
                if (method != null)
                {
                    try
                    {
                        method.Invoke(script, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        // Rethrows the game's own exception with its stack trace, so Execute
                        // prints its message rather than the reflection wrapper's.
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                    return;
                }
            }
            throw new ArgumentException("'" + objectName + "' has no method '" + methodName + "'");
        }

        /// <summary>
        /// The active scene and every active Text, with its object's name.
        /// </summary>
        public static void Show(TextWriter output)
        {
            output.WriteLine("scene: " + SceneManager.GetActiveScene().name);
            foreach (GameObject gameObject in EngineHost.Objects.Where(o => o.activeInHierarchy))
            {
                foreach (Text text in gameObject.GetComponents<Text>().Where(t => t.enabled))
                {
                    // Newlines are flattened so that each Text stays on one output line.
                    output.WriteLine("  " + gameObject.name + ": " + text.text.Replace("\n", " "));
                }
            }
        }
    }
}

using System;
using Assets.Scripts.GameSettings;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// Plays the engine's part for the game: loads the title scene, then reads one command a line
    /// from standard input until it ends.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Scenes.Register();
            SceneManager.LoadScene(GeneralSettings.SceneNames.TitleSceneName);
            EngineHost.Step(Host.FrameTime);
            Console.WriteLine("Commands: click <object> <method> | key <KeyCode> | run <frames> | show");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Host.Execute(line, Console.Out);
            }
        }
    }
}

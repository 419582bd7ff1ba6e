using System;
using System.IO;
using BelmeLia;
using Pelnelin.Ecs;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// Starts the game in the engine stand-in: the Preload scene, then the level it loads. A finger
    /// drags the joystick to the right and up; each second of game time one line tells what the
    /// level did, and where the player and the camera are. Usage: Example [frames, default 300]
    /// </summary>
    public static class Program
    {
        const float FrameTime = 1f / 30f;

        public static int Main(string[] args)
        {
            var frames = args.Length > 0 ? int.Parse(args[0]) : 300;
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "thegame-example");
            EngineHost.logSink = null;
            Scenes.Register();
            SceneManager.LoadScene(0);

            var center = new Vector2(Screen.width / 2f, Screen.height / 3f);
            for (int frame = 1; frame <= frames; frame++)
            {
                var dragging = frame > 30 && frame < frames - 30;
                var t = Math.Min(1f, (frame - 30) / 15f);
                Input.SetPointer(center + new Vector2(80f, 60f) * t, dragging);
                EngineHost.Step(FrameTime);
                if (frame % 30 == 0) Report(frame);
            }
            EngineHost.Quit();
            return 0;
        }

        static void Report(int frame)
        {
            var level = UnityEngine.Object.FindObjectOfType<LevelController>();
            var player = GameObject.FindWithTag("Player");
            var state = level == null ? "loading" : StateName(level.manager.state);
            var position = player == null ? "-" : player.transform.position.ToString();
            var camera = Camera.main == null ? "-" : Camera.main.transform.position.ToString();
            var joystick = BelmeLia.BelmeLia.Instance?.Joystick;
            Console.WriteLine($"{frame / 30,3}s  scene {SceneManager.GetActiveScene().name,-8} level {CustomSceneManager.CurrentLevel}  state {state,-9} " +
                $"world frame {World.Active?.frame ?? 0,4}  joystick {joystick?.Direction.ToString() ?? "-"}  player {position}  camera {camera}");
        }

        static string StateName(int state) =>
            new[] { "Start", "Game", "Paused", "Completed", "Failed" }[state];
    }
}

using System;
using System.IO;
using BelmeLia;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Input;
using Pelnelin.SelsaNex.SerializedComponents;
using TheGame.Scripts.CarrySystem;
using TheGame.Scripts.Character;
using TheGame.Scripts.Stack;
using UnityEngine.AI;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// The scenes of the build, as the host registers them: what a Unity scene file would hold,
    /// built as GameObjects.
    /// </summary>
    public static class Scenes
    {
        /// <summary>Registers the game's Resources folder and the scenes: "Preload" (build index 0) and the two level scenes of the level list.</summary>
        public static void Register()
        {
            Resources.AddFolder(Path.Combine(AppContext.BaseDirectory, "Resources"));
            SceneManager.Register("Preload", () => new GameObject("Preload").AddComponent<Preload>());
            SceneManager.Register("Level 1", BuildLevel);
            SceneManager.Register("Level 2", BuildLevel);
        }

        /// <summary>A level: its controller with prefab references and settings, a camera, the joystick and the player.</summary>
        public static void BuildLevel()
        {
            var controller = new GameObject("LevelController");
            var levelController = controller.AddComponent<LevelController>();
            levelController.prefabReferences = controller.AddComponent<PrefabReferences>();
            controller.AddComponent<LevelSettingsMono>().levelSettings = new LevelSettings
            {
                playerMovementSpeed = 5f,
                playerCuttingSpeed = 1f,
                playerCapacity = 4
            };

            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(0f, 20f, -12f);
            camera.transform.rotation = Quaternion.Euler(55f, 0f, 0f);

            var ui = new GameObject("BelmeLia");
            ui.AddComponent<BelmeLia.BelmeLia>().Joystick = ui.AddComponent<Joystick>();

            var player = new GameObject("Player") { tag = "Player" };
            player.AddComponent<NavMeshAgent>();
            player.AddComponent<NavAgentSerialized>().serializedData.speedArc = 720f;
            player.AddComponent<CharacterSerialized>();
            player.AddComponent<JoystickListenerSerialized>();
            player.AddComponent<StackSerialized>();
            player.AddComponent<CarrySerialized>().serializedData.capacity = 4;
            var model = new GameObject("Model");
            model.transform.SetParent(player.transform);
            player.AddComponent<AnimatorSerialized>().animator = model.AddComponent<Animator>();
        }
    }
}

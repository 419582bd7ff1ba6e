/*
 * Sets up one level on the ECS manager: it registers the shared objects that systems look up by
 * type, adds every system with the states it runs in, and chooses the first state. The manager's
 * state, one of the States ids, decides which systems update; PauseHandler and UnPauseHandler are
 * nested systems that cut input while paused and turn the joystick back on in play. Quitting the
 * application writes both player and level save data.
 */
using Pelnelin.CameraSystems;
using Pelnelin.SelsaNex.DestroySystems;
using Pelnelin.SelsaNex.Input;
using Pelnelin.SelsaNex.Parent;
using Pelnelin.SelsaNex.PhysicsIntegration;
using Pelnelin.SelsaNex.Systems;
using Pelnelin.SelsaNex.UI;
using Pelnelin.Ecs;
using Pelnelin.Tween;
using PellaLin;
using BelmeLia.UI;
using BelmeLia.UI.LevelCompleteUI;
using BelmeLia.UI.LevelFailedUI;
using BelmeLia.UI.StartUI;
using TheGame;
using SelsaNex.Systems;
using TheGame.Scripts;
using TheGame.Scripts.AI;
using TheGame.Scripts.Agent;
using TheGame.Scripts.Character;
using TheGame.Scripts.Combine;
using TheGame.Scripts.Customer;
using TheGame.Scripts.Creative;
using TheGame.Scripts.Cut;
using TheGame.Scripts.Dispenser;
using TheGame.Scripts.Juice;
using TheGame.Scripts.Interaction;
using TheGame.Scripts.Message;
using TheGame.Scripts.Money;
using TheGame.Scripts.Other;
using TheGame.Scripts.PlayerInput;
using TheGame.Scripts.Save;
using TheGame.Scripts.Stack;
using TheGame.Scripts.TestMode;
using TheGame.Scripts.Trash;
using TheGame.Scripts.Tutorial;
using TheGame.Scripts.Upgrade;
using TheGame.Unlock;
using DefaultNamespace;
using UnityEngine;
using ZenreLin;
namespace BelmeLia
{
    public class LevelController : EasyLevelController
    {
        /// <summary>
        /// Injected for the systems to read; its startUI also decides the opening state in
        /// AddSystems.
        /// </summary>
        public PrefabReferences prefabReferences;

        /// <summary>
        /// Registers what the systems read by type: the scene's prefab references, the level
        /// settings of the LevelSettingsMono beside this controller, the run's test stats and the
        /// list pools.
        /// </summary>
        public override void OnInject()
        {
            manager.Inject(prefabReferences);
            // A new LevelState is made for each controller and is handed the manager it belongs
            // to.
            manager.Inject(new LevelState(manager));
            // Reads the LevelSettingsMono on this same GameObject; without one, GetComponent
            // returns null and this line throws.
            manager.Inject(GetComponent<LevelSettingsMono>().levelSettings);
            // The shared static instance, not one made per level.
            manager.Inject(TestStats.instance);
            // One pool per element type, so every system borrowing a list of colliders, collisions
            // or entities draws from the same pool.
            manager.Inject(new ListPool<Collider>());
            manager.Inject(new ListPool<Collider2D>());
            manager.Inject(new ListPool<Collision>());
            manager.Inject(new ListPool<Entity>());
        }

        /// <summary>
        /// Systems run in the order added, each in the states given. A level without a start
        /// screen begins in Game.
        /// </summary>
        public override void AddSystems()
        {
            // Input, UI, physics, triggers and collisions are added ahead of the gameplay systems,
            // and transforms, tweens, destruction, parenting, rendering and camera after them.
            manager.Add(new CustomLevelLoadingSystem(), States.All);
            manager.Add(new EditorHelperSystem(), States.All);
            manager.Add(new PriceSystem(), States.All);
            manager.Add(new InputSystem(), States.All);
            manager.Add(new UISystem(), States.All);
            manager.Add(new PhysicsSystem(), States.All);
            manager.Add(new TriggerSystem(), States.All);
            manager.Add(new TriggerSystem2D(), States.All);
            manager.Add(new CollisionSystem(), States.All);
            manager.Add(new CallLaterSystem(), States.All);
            // Only on the start screen; StartUISystem stops updating once the state leaves Start.
            manager.Add(new StartUISystem(), new[] { States.Start });
            manager.Add(new InGameUISystem(), States.All);
            // Updates in Game and Paused but not on the start or end screens.
            manager.Add(new PauseUISystem(), new[] { States.Game, States.Paused });
            manager.Add(new LevelEndSystem(), States.AllButStart);
            manager.Add(new LevelCompleteUISystem(), new[] { States.LevelCompleted });
            manager.Add(new LevelFailedUISystem(), new[] { States.LevelFailed });
            // PauseHandler and UnPauseHandler each run every frame of their state, so input stays
            // cleared for the whole pause and the joystick is re-enabled on each frame of play.
            manager.Add(new PauseHandler(), new[] { States.Paused });
            manager.Add(new UnPauseHandler(), new[] { States.Game });
            manager.Add(new PlayerInputSystem(), States.AllButStart);
            manager.Add(new AgentSystem(), States.AllButStart);
            manager.Add(new CharacterAnimationSystem(), States.All);
            manager.Add(new InteractionSystem(), States.AllButStart);
            manager.Add(new DispenserSystem(), States.AllButStart);
            manager.Add(new TrashSystem(), States.AllButStart);
            manager.Add(new CutSystem(), States.AllButStart);
            manager.Add(new JuiceSystem(), States.AllButStart);
            manager.Add(new CombineSystem(), States.AllButStart);
            manager.Add(new HolderSystem(), States.AllButStart);
            manager.Add(new CustomerSystem(), States.AllButStart);
            manager.Add(new MoneySystem(), States.AllButStart);
            manager.Add(new UnlockSystem(), States.AllButStart);
            manager.Add(new UpgradeSystem(), States.AllButStart);
            manager.Add(new HireSystem(), States.AllButStart);
            // InterSystem and RateUsSystem update only in Game, never during a pause, on the start
            // screen or on an end screen.
            manager.Add(new InterSystem(), new[] { States.Game });
            manager.Add(new RateUsSystem(), new[] { States.Game });
            manager.Add(new ContentSystem(), States.All);
            manager.Add(new TableContentSystem(), States.All);
            manager.Add(new SaveAndLoadSystem(), States.All);
            manager.Add(new TutorialSystem(), States.AllButStart);
            manager.Add(new CreativeModeActivationSystem(), States.All);
            manager.Add(new CreativeSystem(), States.All);
            manager.Add(new TestSystem(), States.All);
            manager.Add(new StackSystem(), States.All);
            manager.Add(new MessageSystem(), States.All);
            manager.Add(new TransformSystem(), States.All);
            manager.Add(new TweenSystem(), States.All);
            manager.Add(new DestroySystem(), States.All);
            manager.Add(new ParentSystem(), States.All);
            manager.Add(new SimpleMeshRenderingSystem(), States.All);
            manager.Add(new CameraSystem(), States.All);
            // With a startUI set, the level opens on Start; when prefabReferences.startUI is null,
            // it opens straight into Game and StartUISystem never updates.
            manager.state = prefabReferences.startUI != null ? States.Start : States.Game;
        }

        /// <summary>
        /// Unity calls this as the application quits; player data is saved first, then level data.
        /// </summary>
        void OnApplicationQuit()
        {
            PlayerData.Save();
            LevelSaveData.Save();
        }

        /// <summary>
        /// Integer ids 0 to 4 for manager.state; the arrays below are the state sets passed to
        /// manager.Add.
        /// </summary>
        public static class States
        {

            public const int Start = 0;
            public const int Game = 1;
            public const int Paused = 2;
            public const int LevelCompleted = 3;
            public const int LevelFailed = 4;

            public static readonly int[] All = { Start, Game, Paused, LevelCompleted, LevelFailed };
            /// <summary>
            /// All without Start, so systems given this set stay idle on the start screen.
            /// </summary>
            public static readonly int[] AllButStart = { Game, Paused, LevelCompleted, LevelFailed };
        }

        /// <summary>While paused, the joysticks read nothing and no finger input reaches the listeners.</summary>
        private class PauseHandler : Pelnelin.Ecs.System
        {
            readonly Filter<InputListenerComp> inputListenerFilter;
            readonly Filter<JoystickListenerComp> joystickListenerFilter;

            public override void Update()
            {
                // Resets each listener's input to its default value on every paused frame, so no
                // finger input gets through.
                inputListenerFilter.ForEach((ref InputListenerComp listener) => listener.input = default);
                joystickListenerFilter.ForEach((ref JoystickListenerComp listener) =>
                {
                    // Listeners with no joystick are skipped.
                    if (listener.parameters.joystick != null) listener.parameters.joystick.enabled = false;
                });
            }
        }

        /// <summary>In play the joystick reads input again.</summary>
        private class UnPauseHandler : Pelnelin.Ecs.System
        {
            public override void Update()
            {
                // Only the joystick of BelmeLia.Instance is turned back on; a null instance or
                // joystick is skipped.
                if (BelmeLia.Instance != null && BelmeLia.Instance.Joystick != null) BelmeLia.Instance.Joystick.enabled = true;
            }
        }
    }
}

using System.Security.Cryptography;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;
using BelmeLia;
using BelmeLia.Collectibles;
using BelmeLia.Watchables;
using ZenreLin.Utils;
using TheGame.Scripts.Ad;
using TheGame.Scripts.Ad.Placements;
using TheGame.Scripts.Currency;
using TheGame.Scripts.Watchable;
using UnityEngine;

namespace TheGame.Scripts.Creative
{
    /// <summary>
    /// Shows a password prompt that turns on creative mode.
    /// </summary>
    public class CreativeModeActivationSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<CollectibleUIComp, TransformComp> collectibleTransformFilter;

        /// <summary>
        /// Times a press; askPassword turns on the popup.
        /// </summary>
        private Timer pressTimer;
        private bool askPassword = false;
        private string password = "";

        /// <summary>
        /// Stored as a hash, so input is compared through Hash rather than as plain text.
        /// </summary>
        private const string LoginPassword = "<LOGIN_PASSWORD_HASH>";
        

        /// <summary>
        /// Static, so every system reads the same flag.
        /// </summary>
        public static bool CreativeModeOn
        {
            get => false;
            set { }
        }

        public override void Awake()
        {
        }

        public override void Update()
        {
        }

        private bool OnGUI(int width, int height)
        {
            return false;
        }

        private void HandlePasswordPopup()
        {
        }

        /// <summary>
        /// Public and static so the stored hash can be produced outside a running system.
        /// </summary>
        public static string Hash(string input)
        {
            return null;
        }
    }
}

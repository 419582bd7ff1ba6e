/*
 * Opens a password prompt after the pointer is held on a collectible counter for three seconds,
 * and turns creative mode on when the SHA-256 hex of the typed password matches the stored value.
 * Update watches the press and sets askPassword. The OnGUI callback registered in Awake draws the
 * prompt while askPassword is set. It reports true to OnGUIHelper once CreativeModeOn is set, and
 * from then on Update also returns early.
 */
using System.Security.Cryptography;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex.Components;
using BelmeLia.Collectibles;
using ZenreLin.Utils;
using UnityEngine;

namespace TheGame.Scripts.Creative
{
    public class CreativeModeActivationSystem : Pelnelin.Ecs.System
    {
        private readonly Filter<CollectibleUIComp, TransformComp> collectibleTransformFilter;

        /// <summary>
        /// Its default value is neither active nor finished; Update resets it to that whenever the
        /// button is up or the pointer is off the counter, so only an unbroken hold counts.
        /// </summary>
        private Timer pressTimer;
        /// <summary>
        /// While true, Update skips all checks and OnGUI draws the prompt; OK and Cancel both clear
        /// it.
        /// </summary>
        private bool askPassword = false;
        private string password = "";
        private const float PressSeconds = 3f;

        private const string LoginPassword = "<LOGIN_PASSWORD_HASH>";
        

        public static bool CreativeModeOn { get; set; }

        public override void Awake()
        {
            OnGUIHelper.Listen(OnGUI, "CreativeModeActivation");
        }

        /// <summary>A press on the money counter held for PressSeconds asks for the password.</summary>
        public override void Update()
        {
            if (CreativeModeOn || askPassword)
                return;
            var onCounter = false;
            // ORing over every match means any one counter under the pointer is enough; the cast
            // requires each matched transform to be a RectTransform.
            collectibleTransformFilter.ForEach((ref CollectibleUIComp _, ref TransformComp transformComp) =>
                onCounter |= RectTransformUtility.RectangleContainsScreenPoint((RectTransform)transformComp.transform, Input.mousePosition));
            if (!Input.GetMouseButton(0) || !onCounter)
            {
                pressTimer = default;
                return;
            }
            // Starts the timer only on the first held frame; later frames leave it running, and
            // once finished it stays finished until the press ends.
            if (!pressTimer.Active && !pressTimer.Finished)
                pressTimer = new Timer(PressSeconds);
            // For example, after a 3 s hold Finished is true, so the next OnGUI call draws the
            // prompt.
            askPassword = pressTimer.Finished;
        }

        /// <summary>Done (its helper goes) once creative mode is on.</summary>
        private bool OnGUI(int width, int height)
        {
            if (askPassword)
                HandlePasswordPopup(width, height);
            return CreativeModeOn;
        }

        /// <summary>Creative mode goes on only when the password's hash is the stored one.</summary>
        private void HandlePasswordPopup(int width, int height)
        {
            GUI.Label(new Rect(0, height * 0.3f, width, 40), "Password");
            password = GUI.PasswordField(new Rect(0, height * 0.35f, width, 40), password, '*');
            if (GUI.Button(new Rect(0, height * 0.42f, width / 2f, 40), "OK"))
            {
                // Either result closes the prompt and clears the typed text, so no password stays
                // in memory between prompts.
                CreativeModeOn = Hash(password) == LoginPassword;
                askPassword = false;
                password = "";
            }
            if (GUI.Button(new Rect(width / 2f, height * 0.42f, width / 2f, 40), "Cancel"))
            {
                askPassword = false;
                password = "";
            }
        }

        public static string Hash(string input)
        {
            using var sha = SHA256.Create();
            var bytes = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));
            // BitConverter gives pairs such as "AB-01"; removing the dashes and lowering the case
            // gives "ab01". The 32-byte digest becomes 64 characters, the form compared with
            // LoginPassword.
            return System.BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant();
        }
    }
}

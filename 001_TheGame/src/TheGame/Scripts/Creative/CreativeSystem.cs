/*
 * Watches CreativeModeActivationSystem.CreativeModeOn. On the frame it turns on, Update captures
 * the scene's material changers and show/hide objects, makes a colour picker, records the camera's
 * rotation and registers OnGUI with an OnGUIHelper. OnGUI then draws a toolbar and the chosen tool
 * on each GUI call. It returns true once creativeModeOn is false, which makes the helper destroy
 * itself and stop drawing. The hide flag replaces everything with a single Show button while the
 * game's canvases are off.
 */
using Pelnelin.CameraSystems;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex.Components;
using System.Linq;
using UnityEngine;

namespace TheGame.Scripts.Creative
{
    /// <summary>
    /// Creative mode's overlay, for filming the game: once creative mode is on, its tools move the
    /// camera, colour the material groups (MaterialChangerMono) and show or hide objects
    /// (ShowHideMono).
    /// </summary>
    public class CreativeSystem : Pelnelin.Ecs.System
    {
        private bool creativeModeOn = false;
        private bool consumeCutScene;
        private readonly Filter<CamTargetFollowLookComp, TransformComp> camTargetFilter;
        private readonly Filter<CamTargetFollowComp> camFollowFilter;
        private Quaternion camInitialRotation;
        private const int buttonHeight = 40;
        /// <summary>
        /// Set to -1 or 1 by a rotate button, applied in the same call and reset to 0. Each press
        /// therefore turns the camera rotationSpeed degrees once.
        /// </summary>
        private int nRotationFrames = 0;
        public bool hide;
        public int toolBarSelected;
        private string log;
        private float zoomSpeed = 1.0f;
        private float rotationSpeed = 1.0f;
        
        MaterialChangerMono[] materialChangerMonos = null;
        ShowHideMono[] showHideMonos = null;

        private imColorPicker.IMColorPicker colorPicker;
        private string colorHex = "#FFFFFF";

        private readonly string[] toolbar = {"General", "Camera", "Color", "Show/Hide"};

        /// <summary>
        /// When creative mode comes on, the overlay opens on what the scene holds then.
        /// </summary>
        public override void Update()
        {
            // Setup runs only on the frame the flag changes.
            if (creativeModeOn == CreativeModeActivationSystem.CreativeModeOn)
                return;
            creativeModeOn = CreativeModeActivationSystem.CreativeModeOn;
            // Turning off needs no work here: the next OnGUI call returns true and the helper
            // goes.
            if (!creativeModeOn)
                return;
            materialChangerMonos = Object.FindObjectsOfType<MaterialChangerMono>();
            showHideMonos = Object.FindObjectsOfType<ShowHideMono>();
            colorPicker = new imColorPicker.IMColorPicker(Color.white);
            camInitialRotation = Camera.main != null ? Camera.main.transform.rotation : Quaternion.identity;
            // Each switch to on makes a new helper; the one before it removed itself when the mode
            // went off.
            OnGUIHelper.Listen(OnGUI, "Creative");
        }

        void Log(string line)
        {
            log = line;
        }
        
        public bool OnGUI(int width, int height)
        {
            if (hide)
            {
                // The Show button sets hide back to false when clicked. SetCanvases runs on every
                // call, so the canvases come back on that click. Returning false keeps the helper
                // alive meanwhile.
                hide = !GUI.Button(new Rect(0, 0, 60, buttonHeight), "Show");
                SetCanvases(!hide);
                return false;
            }
            toolBarSelected = GUI.Toolbar(new Rect(0, 0, width, buttonHeight), toolBarSelected, toolbar);
            switch ((ToolBarState)toolBarSelected)
            {
                case ToolBarState.General: GeneralTool(width, height); break;
                case ToolBarState.Camera: CameraTool(width, height); break;
                case ToolBarState.Color: ColorTool(width, height); break;
                case ToolBarState.ShowHide: ShowHide(width, height); break;
            }
            if (log != null)
                GUI.Label(new Rect(0, height - 2 * buttonHeight, width, buttonHeight), log);
            // False keeps drawing; true, after Close, ends it.
            return !creativeModeOn;
        }

        /// <summary>The camera zooms along its view and turns about the vertical; Reset turns it back.</summary>
        private void CameraTool(int w, int h)
        {
            var camera = Camera.main != null ? Camera.main.transform : null;
            // A CamTargetFollowLookComp's transform takes the place of the main camera. With
            // several, the last one visited is used.
            camTargetFilter.ForEach((ref CamTargetFollowLookComp _, ref TransformComp transformComp) => camera = transformComp.transform);
            if (camera == null)
                return;
            // Position and rotation are noted before the buttons act, so this call's change can be
            // measured.
            var before = camera.position;
            var rotationBefore = camera.rotation;
            if (GUI.Button(new Rect(0, buttonHeight, w / 2f, buttonHeight), "Zoom +")) camera.position += camera.forward * zoomSpeed;
            if (GUI.Button(new Rect(w / 2f, buttonHeight, w / 2f, buttonHeight), "Zoom -")) camera.position -= camera.forward * zoomSpeed;
            if (GUI.Button(new Rect(0, 2 * buttonHeight, w / 2f, buttonHeight), "Rotate <")) nRotationFrames = -1;
            if (GUI.Button(new Rect(w / 2f, 2 * buttonHeight, w / 2f, buttonHeight), "Rotate >")) nRotationFrames = 1;
            if (nRotationFrames != 0)
            {
                // Pre-multiplying turns the camera about the world vertical, not its own up axis.
                camera.rotation = Quaternion.Euler(0f, nRotationFrames * rotationSpeed, 0f) * camera.rotation;
                nRotationFrames = 0;
            }
            if (GUI.Button(new Rect(0, 3 * buttonHeight, w, buttonHeight), "Reset")) camera.rotation = camInitialRotation;
            // A camera that follows its target keeps the move and the turn as its new place beside it.
            var moved = camera.position - before;
            // The turn as a world-space delta. Pressing Zoom + with forward (0,0,1) and zoomSpeed
            // 1 gives a move of (0,0,1), added to each follower's camInitLocalPos below.
            var turned = camera.rotation * Quaternion.Inverse(rotationBefore);
            camFollowFilter.ForEach((ref CamTargetFollowComp follow) =>
            {
                follow.camInitLocalPos += moved;
                follow.camInitLocalRotation = turned * follow.camInitLocalRotation;
            });
            Log("Camera " + camera.position);
        }

        private Pelnelin.Ecs.System GetSystem<T>() where T : Pelnelin.Ecs.System
        {
            World.GetSystem(out T system);
            return system;
        }

        /// <summary>Hides the game's UI (a Show button brings it back) or closes creative mode.</summary>
        private void GeneralTool(int width, int height)
        {
            if (GUI.Button(new Rect(0, buttonHeight, width, buttonHeight), "Hide UI"))
            {
                hide = true;
                SetCanvases(false);
            }
            // Clearing both flags keeps Update from reopening the overlay, since the values then
            // match; this call returns true.
            if (GUI.Button(new Rect(0, 2 * buttonHeight, width, buttonHeight), "Close"))
                CreativeModeActivationSystem.CreativeModeOn = creativeModeOn = false;
        }

        private static void SetCanvases(bool visible)
        {
            foreach (var canvas in Object.FindObjectsOfType<Canvas>())
                canvas.enabled = visible;
        }

        /// <summary>The picked colour goes onto a material group (on copies of its materials); Revert puts them back.</summary>
        private void ColorTool(int width, int height)
        {
            // The picker fills the top third under the toolbar; the group buttons stack below it.
            colorPicker.DrawWindow(new Rect(0, buttonHeight, width, height / 3f));
            var y = buttonHeight + height / 3f;
            // One button per distinct group name, however many components share it.
            foreach (var groupName in materialChangerMonos.Select(mono => mono.groupName).Distinct())
            {
                if (GUI.Button(new Rect(0, y, width, buttonHeight), groupName))
                {
                    foreach (var mono in materialChangerMonos.Where(mono => mono.groupName == groupName))
                    {
                        // Setup copies the materials only the first time, so repeated colouring
                        // edits the same copies and leaves the original materials alone.
                        mono.Setup();
                        foreach (var renderer in mono.renderers)
                            renderer.sharedMaterial.color = colorPicker.color;
                    }
                    Log(groupName + " " + colorPicker.color);
                }
                y += buttonHeight;
            }
            // Revert restores the originals; colouring again after that makes fresh copies.
            if (GUI.Button(new Rect(0, y, width, buttonHeight), "Revert"))
                foreach (var mono in materialChangerMonos)
                    mono.Revert();
        }

        /// <summary>Each ShowHideMono of the scene is shown or hidden by its name.</summary>
        private void ShowHide(int width, int height)
        {
            // The first button starts just under the toolbar.
            var y = (float)buttonHeight;
            foreach (var showHide in showHideMonos)
            {
                // The list was captured when creative mode came on, so objects hidden here stay in
                // it and can be shown again.
                var visible = showHide.gameObject.activeSelf;
                if (GUI.Button(new Rect(0, y, width, buttonHeight), (visible ? "Hide " : "Show ") + showHide.name))
                    showHide.gameObject.SetActive(!visible);
                y += buttonHeight;
            }
        }

        /// <summary>
        /// Values follow the order of the toolbar labels. NumberOfTools has no label, so no button
        /// selects it.
        /// </summary>
        public enum ToolBarState
        {
            General = 0,
            Camera = 1,
            Color = 2,
            ShowHide = 3,
            NumberOfTools = 4,
        }
    }
}

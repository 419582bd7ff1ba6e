using Pelnelin.CameraSystems;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex.Components;
using UnityEngine;

namespace TheGame.Scripts.Creative
{
    /// <summary>
    /// Debug overlay for creative mode. As written, every member is empty, so the overlay draws
    /// nothing and changes no state.
    /// </summary>
    public class CreativeSystem : Pelnelin.Ecs.System
    {
        private bool creativeModeOn = false;
        private bool consumeCutScene;
        private readonly Filter<CamTargetFollowLookComp, TransformComp> camTargetFilter = Filter<CamTargetFollowLookComp, TransformComp>.Create();
        private Quaternion camInitialRotation;
        private const int buttonHeight = 40;
        private int nRotationFrames = 0;
        public bool hide;
        public int toolBarSelected;
        private string log;
        private float zoomSpeed = 1.0f;
        private float rotationSpeed = 1.0f;
        
        MaterialChangerMono[] materialChangerMonos = null;

        private imColorPicker.IMColorPicker colorPicker;
        private string colorHex = "#FFFFFF";

        private readonly string[] toolbar = {"General", "Camera", "Color", "Show/Hide"};

        /// <summary>
        /// Nothing is done per frame.
        /// </summary>
        public override void Update()
        {
        }

        void Log(string line)
        {
            log = line;
        }
        
        /// <summary>
        /// Always returns false, whatever the width and height.
        /// </summary>
        public bool OnGUI(int width, int height)
        {
            return false;
        }

        private void CameraTool(int w, int h)
        {
        }

        /// <summary>
        /// Always returns null, for any T.
        /// </summary>
        private Pelnelin.Ecs.System GetSystem<T>() where T : Pelnelin.Ecs.System
        {
            return null;
        }

        private void GeneralTool(int width, int height)
        {
        }

        private void ColorTool(int width, int height)
        {
        }

        private void ShowHide(int width, int height)
        {
        }

        /// <summary>
        /// NumberOfTools equals the length of the toolbar labels, four, and the other values index
        /// them in order.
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

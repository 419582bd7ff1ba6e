using BelmeLia;
using TheGame.Scripts.Creative;
using UnityEngine;
using UnityEngine.SceneManagement;
using Ecs = Pelnelin.Ecs;

namespace TheGame.Scripts.TestMode
{
    public class TestSystem : Ecs.System
    {
        private bool testMode;

        private readonly TestStats testStats;
        private TheGame.Scripts.Other.InterSystem interSystem;

        public static bool TestMode
        {
            get => PlayerPrefs.GetInt("TestMode") == 1;
            set => PlayerPrefs.SetInt("TestMode", value ? 1 : 0);
        }

        public override void Awake()
        {
            World.GetSystem(out interSystem);
            OnGUIHelper.Listen(OnGUI, "TestMode");
#if UNITY_EDITOR
        var copyLevelNo = PelnelinPlayerPrefs.GetInt("CrtTotalLevel");
        LevelComp.LevelNo =
            copyLevelNo /
            (BelmeLia.BelmeLia.levelDatabase.pelnelinLevelCount * BelmeLia.BelmeLia.levelDatabase.GameLevelCount) *
            BelmeLia.BelmeLia.levelDatabase.pelnelinLevelCount * BelmeLia.BelmeLia.levelDatabase.GameLevelCount +
            copyLevelNo % BelmeLia.BelmeLia.levelDatabase.GameLevelCount;
#endif
        }

        public override void Update()
        {

        }

        /// <summary>The game starts over from its loader scene (Preload, build index 0).</summary>
        private void StartTest()
        {
            SceneManager.LoadScene(0);
        }

        private bool OnGUI(int width, int height)
        {
            if (GUI.Button(new Rect(width * 0.79f, height * 0.15f, width * 0.2f, height * 0.08f), TestMode ? "Active" : "Passive"))
            {
                TestMode = !TestMode;
                StartTest();
            }

            if (TestMode)
            {
                GUI.Label(new Rect(0, 0, width, 50), "Screen");
                if (GUI.Button(new Rect(75, 50, width - 300, 50), "-"))
                {
                    if (height > 16)
                    {
                        width = width * 9 / 16;
                        height = height * 9 / 16;
                        Screen.SetResolution(width, height, false);
                    }
                }

                if (GUI.Button(new Rect(width - 200, 50, width - 300, 50), "+"))
                {
                    if (height < Screen.currentResolution.width)
                    {
                        width = width * 16 / 9;
                        height = height * 16 / 9;
                        Screen.SetResolution(width, height, false);
                    }
                }
                GUI.Label(new Rect(0, 150, width, 50), "Screen Width: " + width
                + BelmeLia.Levels.LineBreak +
                "Screen Height: " + height + BelmeLia.Levels.LineBreak +
                testStats + BelmeLia.Levels.LineBreak +
                "LevelNo: " + CustomSceneManager.CurrentLevel + BelmeLia.Levels.LineBreak +
                "PelnelinLevelNo: " + Levels.TotalGameLevelToPelnelinLevel + BelmeLia.Levels.LineBreak +
                "GameLevelNo: " + CustomSceneManager.CurrentLevel
                );
                return GUI.Button(new Rect(0, 50, 75, 50), "X");
            }
            return false;
        }
    }
}

using BelmeLia;
using UnityEngine;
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
            world.GetSystem(out interSystem);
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

        private void StartTest()
        {
            if (BelmeLia.BelmeLia.customLevel)
            {
                BelmeLia.BelmeLia.levelDatabase = BelmeLia.BelmeLia.customLevel;
            }

            PelnelinSceneManager.LoadScene(BelmeLia.BelmeLia.loaderScene.BuildIndex);
        }

        private bool OnGUI(int width, int height)
        {
            if (GUI.Button(new Rect(width * 0.79f, height * 0.15f, width * 0.2f, height * 0.08f), TestMode ? "Active" : "Passive"))
            {
                TestMode = !TestMode;
                BelmeLia.EcsUI.UISystem.UIIsReset = false;
                PelnelinSceneManager.LoadScene(BelmeLia.BelmeLia.loaderScene.BuildIndex);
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
                "LevelNo: " + LevelComp.LevelNo + BelmeLia.Levels.LineBreak +
                "PelnelinLevelNo: " + LevelComp.TotalGameLevel + BelmeLia.Levels.LineBreak +
                "GameLevelNo: " + LevelComp.GameLevel
                );
                return GUI.Button(new Rect(0, 50, 75, 50), "X");
            }
            return false;
        }
    }
}

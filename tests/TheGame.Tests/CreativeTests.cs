/*
 * Tests switch creative mode through its static flag and start the player. They then drive the UI
 * by holding the pointer and pressing GUI buttons by their labels, running a few frames after each
 * press. The flag is cleared before start-up and again in Dispose, because a static value would
 * otherwise carry into the next test's player.
 */
using TheGame.Scripts.Creative;
using UnityEngine;
using Xunit;

namespace TheGame.Tests
{
    /// <summary>Creative mode on the example level: its password check, and its tools once it is on (set behind the check).</summary>
    public class CreativeTests : PlayerTestBase
    {
        public CreativeTests()
        {
            CreativeModeActivationSystem.CreativeModeOn = false;
            StartTests.StartPlayer();
        }

        public override void Dispose()
        {
            CreativeModeActivationSystem.CreativeModeOn = false;
            base.Dispose();
        }

        static void Press(string button)
        {
            // Running 0.05 s of frames after the press lets the button's handler run before the
            // test checks its effect.
            GUI.Press(button);
            EngineHost.Run(0.05f);
        }

        [Fact]
        public void LongPressOnTheMoneyCounterAsksThePasswordAndAWrongOneLeavesCreativeModeOff()
        {
            GUI.labels.Clear();
            // First, a 4 s drag away from the money counter must not ask for the password. Then
            // holding still on the counter for 3.2 s must ask for it.
            Input.SetPointer(new Vector2(500, 500), true);
            EngineHost.Run(0.1f);
            Input.SetPointer(new Vector2(500, 700), true);
            EngineHost.Run(4f);
            Assert.DoesNotContain("Password", GUI.labels);
            Input.SetPointer(new Vector2(500, 700), false);
            EngineHost.Run(0.1f);

            Input.SetPointer(GameObject.Find("MoneyCounter").transform.position, true);
            EngineHost.Run(3.2f);
            Assert.Contains("Password", GUI.labels);
            GUI.Type("not the password");
            Press("OK");
            Input.SetPointer(GameObject.Find("MoneyCounter").transform.position, false);
            EngineHost.Run(0.1f);
            Assert.False(CreativeModeActivationSystem.CreativeModeOn);
            Assert.Null(GameObject.Find("Creative"));
        }

        [Fact]
        public void ToolsMoveTheCameraColourAGroupAndShowAndHideObjects()
        {
            CreativeModeActivationSystem.CreativeModeOn = true;
            EngineHost.Run(0.05f);
            Assert.NotNull(GameObject.Find("Creative"));

            var camera = Camera.main.transform;
            var cameraStart = camera.position;
            Press("Camera");
            Press("Zoom +");
            // In camera mode, Zoom + moves the camera one unit along its forward direction.
            AssertNear(cameraStart + camera.forward, camera.position);

            var walls = GameObject.Find("Walls").GetComponent<MeshRenderer>();
            var original = walls.sharedMaterial;
            Press("Color");
            Press("Walls");
            // Colouring gives the walls a new white material and leaves the original red one
            // untouched, so Revert can put that same instance back.
            Assert.NotSame(original, walls.sharedMaterial);
            Assert.Equal(Color.white, walls.sharedMaterial.color);
            Assert.Equal(Color.red, original.color);
            Press("Revert");
            Assert.Same(original, walls.sharedMaterial);

            var decor = GameObject.Find("Decor");
            Press("Show/Hide");
            Press("Hide Decor");
            Assert.False(decor.activeSelf);
            Press("Show Decor");
            Assert.True(decor.activeSelf);
        }

        [Theory]
        [InlineData(1f, 0.5f, 0.2f, 22.5f, 0.8f, 1f)]
        [InlineData(0.2f, 0.6f, 0.4f, 150f, 2f / 3f, 0.6f)]
        [InlineData(0.5f, 0f, 1f, 270f, 1f, 1f)]
        [InlineData(1f, 1f, 0f, 60f, 1f, 1f)]
        public void ColourPickerReadsHueSaturationAndValueOfTheDominantChannel(float r, float g, float b, float h, float s, float v)
        {
            // Worked first row: max is 1 and min is 0.2, so value is 1 and saturation is (1 - 0.2)
            // / 1 = 0.8. Red dominates, so hue = 60 × (0.5 - 0.2) / 0.8 = 22.5. In the third row
            // blue dominates, so hue = 60 × (4 + (0.5 - 0) / 1) = 270. Hue is compared to 2
            // decimals, and the other two to 4.
            imColorPicker.IMColorUtil.RGBToHSV(new Color(r, g, b), out var hue, out var saturation, out var value);
            Assert.Equal(h, hue, 2);
            Assert.Equal(s, saturation, 4);
            Assert.Equal(v, value, 4);
        }
    }
}

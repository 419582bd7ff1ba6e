using Pelnelin.ZenreLin.Math;
using ZenreLin.DataStructures;
using Xunit;

namespace TheGame.Tests
{
    public class ZenreLinTests
    {
        enum Door { Closed, Open }

        [Fact]
        public void StateMachineFollowsItsTransitionsAndRefusesOthers()
        {
            var machine = new SimpleStateMachine<Door, string>();
            machine.AddState(Door.Closed);
            machine.AddState(Door.Open);
            Door seenFrom = Door.Open, seenTo = Door.Closed;
            machine.AddTransition(Door.Closed, Door.Open, "push", (from, to) => { seenFrom = from; seenTo = to; });

            Assert.False(machine.Action("pull"));
            Assert.True(machine.Action("push"));
            Assert.Equal(Door.Open, machine.currentState);
            Assert.Equal((Door.Closed, Door.Open), (seenFrom, seenTo));
        }

        [Fact]
        public void RemapCarriesAValueBetweenRanges()
        {
            Assert.Equal(15f, FloatMath.Remap(0.25f, 10f, 30f));
            Assert.Equal(75f, FloatMath.Remap(5f, 0f, 10f, 50f, 100f));
        }
    }
}

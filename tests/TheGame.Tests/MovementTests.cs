/*
 * Tests joystick walking and stopping, and the straight-line placement of agent link nodes.
 */
using UnityEngine;
using Xunit;

namespace TheGame.Tests
{
    public class MovementTests : PlayerTestBase
    {
        [Fact]
        public void DraggingTheJoystickWalksThePlayerAtItsSpeedAndReleasingStopsIt()
        {
            StartTests.StartPlayer();
            var player = GameObject.FindWithTag("Player").transform;
            var animator = player.GetComponentInChildren<Animator>();
            var start = player.position;

            // Pressing at (500, 500) and then holding 200 px higher should walk the player 4 to
            // 5.5 units along +z in 1 s with no x drift. The moving animation should play without
            // carrying.
            Input.SetPointer(new Vector2(500, 500), true);
            EngineHost.Step(0.05f);
            Input.SetPointer(new Vector2(500, 700), true);
            EngineHost.Run(1f, 0.05f);
            var moved = player.position - start;
            Assert.InRange(moved.z, 4f, 5.5f);
            Assert.InRange(Mathf.Abs(moved.x), 0f, 0.01f);
            Assert.True(animator.GetFloat("Moving") > 0f);
            Assert.False(animator.GetBool("Carrying"));

            // After release the player may slide up to 1.3 units further, then stays still with
            // Moving at 0.
            Input.SetPointer(new Vector2(500, 700), false);
            EngineHost.Run(1f, 0.05f);
            var stoppedAt = player.position;
            EngineHost.Run(0.5f, 0.05f);
            Assert.Equal(stoppedAt, player.position);
            Assert.InRange(stoppedAt.z - start.z - moved.z, 0f, 1.3f);
            Assert.Equal(0f, animator.GetFloat("Moving"));
        }

        [Fact]
        public void LinkNodesAreLaidStraightAheadOfTheObjectWhereverItStands()
        {
            // A 100 by 100 ground box lies under the links. The link object is built inactive so
            // that lenght 3, width 1 and stepLenght 1 are set before it starts. Eight nodes are
            // expected, all at its x of 5.
            new GameObject("ground").AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
            var links = new GameObject("links");
            links.SetActive(false);
            links.transform.position = new Vector3(5, 0.5f, 0);
            var link = links.AddComponent<TheGame.Scripts.Agent.LinkMono>();
            (link.lenght, link.width, link.stepLenght) = (3f, 1f, 1f);
            links.SetActive(true);

            Assert.Equal(8, TheGame.Scripts.Agent.Data.Nodes.Count);
            Assert.All(TheGame.Scripts.Agent.Data.Nodes, node => Assert.Equal(5f, node.GetPath().x, 4));
        }
    }
}

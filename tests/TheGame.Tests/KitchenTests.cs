using System.Linq;
using BelmeLia;
using Firebase.Analytics;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using TheGame.Scripts.Interaction;
using TheGame.Scripts.Message;
using TheGame.Scripts.Stack;
using UnityEngine;
using Xunit;

namespace TheGame.Tests
{
    /// <summary>The kitchen of the example level: the player walks (is put) to its stations.</summary>
    public class KitchenTests : PlayerTestBase
    {
        readonly Transform player;
        readonly Entity playerEntity;

        public KitchenTests()
        {
            StartTests.StartPlayer();
            player = GameObject.FindWithTag("Player").transform;
            playerEntity = player.GetComponent<GameObjectEntity>().Entity;
        }

        internal static Entity EntityOf(string name) => GameObject.Find(name).GetComponent<GameObjectEntity>().Entity;

        ref StackComp Stack => ref playerEntity.GetComponent<StackComp>();

        void GoTo(string station, float seconds)
        {
            player.position = GameObject.Find(station).transform.position;
            EngineHost.Run(seconds);
        }

        [Fact]
        public void WalkingIntoAnAreaRaisesTheRequestAndWalkingOutEndsIt()
        {
            var dispenser = EntityOf("TomatoDispenser");
            GoTo("TomatoDispenser", 0.1f);
            Assert.True(playerEntity.HasComponent<RequestInteractionComp>());
            Assert.Equal(playerEntity, dispenser.GetComponent<InteractionComp>().interactingCharacters.Single());

            player.position = Vector3.zero;
            EngineHost.Run(0.1f);
            Assert.False(playerEntity.HasComponent<RequestInteractionComp>());
            Assert.Empty(dispenser.GetComponent<InteractionComp>().interactingCharacters);
        }

        [Fact]
        public void DispenserFillsTheStackOneByOneUpToCapacityAndTheItemsFollow()
        {
            GoTo("TomatoDispenser", 0.1f);
            Assert.Single(Stack.stackList);
            EngineHost.Run(0.2f);
            Assert.Equal(2, Stack.stackList.Count);
            EngineHost.Run(1f);
            Assert.Equal(4, Stack.stackList.Count);
            Assert.Contains(EngineHost.AllGameObjects, go => go.name == "MaxedMessage(Clone)");

            player.position = new Vector3(0, 0, 10);
            EngineHost.Run(0.5f);
            var top = Stack.stackList.Last().GetComponent<Pelnelin.SelsaNex.Components.TransformComp>().transform;
            Assert.InRange(Vector3.Distance(top.position, player.TransformPoint(new Vector3(0, 1 + 0.3f * 3, 0.6f))), 0f, 0.2f);
        }

        [Fact]
        public void TrashTakesTheStackAndCountsIt()
        {
            FirebaseAnalytics.loggedEvents.Clear();
            GoTo("TomatoDispenser", 0.5f);
            var items = Stack.stackList.ToArray();
            Assert.NotEmpty(items);

            GoTo("Trash", 1f);
            Assert.Empty(Stack.stackList);
            Assert.All(items, item => Assert.False(item.world.Exists(item)));
            Assert.Equal(1, PlayerPrefs.GetInt("CrtTrash"));
            Assert.Contains("unlock_Trash_1:counter=1", FirebaseAnalytics.loggedEvents);
        }
    }
}

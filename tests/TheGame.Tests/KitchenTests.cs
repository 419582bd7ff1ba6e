/*
 * Drives the example level's kitchen end to end by teleporting the player to named stations and
 * running the engine. Each test then checks the player's stack, money, save data, UI texts and
 * analytics lists. The constructor starts the player for each test and caches its transform and
 * entity. The Stack and Character properties return the entity's components by reference, so tests
 * read and change live state. Stations act when the player enters their area, so a test calls
 * Leave before visiting the same station again. Restart quits and resets the engine, then starts
 * the player again to check what is restored.
 */
using System.Linq;
using BelmeLia;
using Firebase.Analytics;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using TheGame.Scripts;
using TheGame.Scripts.Combine;
using TheGame.Scripts.Customer;
using TheGame.Scripts.Interaction;
using TheGame.Scripts.Juice;
using TheGame.Scripts.Message;
using TheGame.Scripts.Stack;
using TheGame.Scripts.TestMode;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TheGame.Tests
{
    /// <summary>
    /// The kitchen of the example level: the player walks (is put) to its stations; its customer
    /// wants tomato soup (price 10) and leaves its money beside its table.
    /// </summary>
    public class KitchenTests : PlayerTestBase
    {
        readonly Transform player;
        readonly Entity playerEntity;

        /// <summary>
        /// xUnit creates a new instance for each test, so every test begins with a freshly started
        /// player.
        /// </summary>
        public KitchenTests()
        {
            StartTests.StartPlayer();
            player = GameObject.FindWithTag("Player").transform;
            playerEntity = player.GetComponent<GameObjectEntity>().Entity;
        }

        /// <summary>
        /// Finds the object by name and returns the entity bound to it through its
        /// GameObjectEntity. Used for stations, holders and the customer.
        /// </summary>
        internal static Entity EntityOf(string name) => GameObject.Find(name).GetComponent<GameObjectEntity>().Entity;

        /// <summary>
        /// Returns by reference, so Push and the list reads act on the StackComp stored on the
        /// player's entity.
        /// </summary>
        ref StackComp Stack => ref playerEntity.GetComponent<StackComp>();

        /// <summary>
        /// Teleports rather than walks, then runs the engine for the given seconds so the station's
        /// timers can act.
        /// </summary>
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

            // Moving back to the origin leaves the dispenser's area, so the request component and
            // the interacting list should both clear.
            player.position = Vector3.zero;
            EngineHost.Run(0.1f);
            Assert.False(playerEntity.HasComponent<RequestInteractionComp>());
            Assert.Empty(dispenser.GetComponent<InteractionComp>().interactingCharacters);
        }

        [Fact]
        public void DispenserFillsTheStackOneByOneUpToCapacityAndTheItemsFollow()
        {
            // The timings trace the fill rate: one item after 0.1 s, two by 0.3 s, and six (the
            // capacity) by 2.1 s. At that point exactly one maxed message appears.
            GoTo("TomatoDispenser", 0.1f);
            Assert.Single(Stack.stackList);
            EngineHost.Run(0.2f);
            Assert.Equal(2, Stack.stackList.Count);
            EngineHost.Run(1.8f);
            Assert.Equal(6, Stack.stackList.Count);
            Assert.Single(EngineHost.AllGameObjects, go => go.name == "MaxedMessage(Clone)");

            // Moving away makes the items follow. With six items the top one is at index 5, so its
            // expected local point is 1 + 0.3 × 5 = 2.5 up and 0.6 forward, within 0.2.
            player.position = new Vector3(0, 0, 10);
            EngineHost.Run(0.5f);
            var top = Stack.stackList.Last().GetComponent<Pelnelin.SelsaNex.Components.TransformComp>().transform;
            Assert.InRange(Vector3.Distance(top.position, player.TransformPoint(new Vector3(0, 1 + 0.3f * 5, 0.6f))), 0f, 0.2f);
        }

        [Fact]
        public void CuttingBoardTurnsWholeIngredientsIntoPiecesOnTheStack()
        {
            // There are two whole tomatoes after 0.25 s. After 1.2 s at the board the count is
            // still two but all are named TomatoPiece; 1.2 s later there are four. No item keeps
            // HowToCutComp and no HowToCutSerialized object remains.
            GoTo("TomatoDispenser", 0.25f);
            Assert.Equal(2, Stack.stackList.Count);
            GoTo("CuttingBoard", 1.2f);
            Assert.Equal(2, Stack.stackList.Count);
            Assert.All(Stack.stackList, piece => Assert.Equal("TomatoPiece", piece.GetComponent<Pelnelin.SelsaNex.Components.TransformComp>().transform.name));
            EngineHost.Run(1.2f);
            Assert.Equal(4, Stack.stackList.Count);
            Assert.All(Stack.stackList, piece => Assert.False(piece.HasComponent<TheGame.Scripts.Cut.HowToCutComp>()));
            Assert.Empty(Object.FindObjectsOfType<TheGame.Scripts.Cut.HowToCutSerialized>());
        }

        [Fact]
        public void CuttingAFullStackKeepsToItsCapacityWithPiecesPieceHeightApartAndLeavesRoomForTheSoup()
        {
            // 1.3 s fills the stack to six. The loop runs 200 frames of 1/30 s, about 6.7 s, and
            // checks that the count never leaves 0 to 6 while pieces replace whole items.
            GoTo("TomatoDispenser", 1.3f);
            Assert.Equal(6, Stack.stackList.Count);
            player.position = GameObject.Find("CuttingBoard").transform.position;
            for (var frame = 0; frame < 200; frame++)
            {
                EngineHost.Step(1f / 30f);
                Assert.InRange(Stack.stackList.Count, 0, 6);
            }
            Assert.All(Stack.stackList, piece => Assert.False(piece.HasComponent<TheGame.Scripts.Cut.HowToCutComp>()));
            var heights = Stack.stackList.Select(piece => piece.GetComponent<Pelnelin.SelsaNex.Components.TransformComp>().transform.position.y).ToArray();
            // Consecutive items should sit 0.15 apart in height, to two decimals.
            for (var i = 1; i < heights.Length; i++)
                Assert.Equal(0.15f, heights[i] - heights[i - 1], 2);

            // The stove takes pieces and cooks. The player leaves and returns to its holder, which
            // should put a dish onto the stack, so cutting must have left room.
            GoTo("Stove", 1.7f);
            Leave();
            GoTo("StoveHolder", 0.1f);
            Assert.Contains(Stack.stackList, item => item.HasComponent<TheGame.Scripts.Dish.DishComp>());
        }

        [Fact]
        public void JuiceMakerTurnsItsIngredientIntoAJuiceOnItsHolder()
        {
            GoTo("LemonDispenser", 0.1f);
            GoTo("JuiceMaker", 1.2f);
            Assert.Empty(Stack.stackList);
            // The juice lands on the holder, not on the stack.
            var held = EntityOf("JuiceHolder").GetComponent<TheGame.Scripts.Combine.HolderComp>().heldEntity;
            Assert.Equal(TheGame.Scripts.Dish.DishComp.Type.Lemonade, held.GetComponent<TheGame.Scripts.Dish.DishComp>().type);
        }

        [Fact]
        public void JuicingFourLemonsGivesOneLemonadeAfterAnotherWithoutLeavingThePlayerBusy()
        {
            // 0.75 s gives four lemons. Each 2.2 s visit should juice two of them into lemonades
            // that are picked up at the holder. The dish count goes 2, then 4, the total stays 4,
            // and the character is never left busy.
            GoTo("LemonDispenser", 0.75f);
            Assert.Equal(4, Stack.stackList.Count);
            for (var visit = 1; visit <= 2; visit++)
            {
                GoTo("JuiceMaker", 2.2f);
                Assert.False(Character.isBusy);
                GoTo("JuiceHolder", 0.2f);
                Assert.Equal(2 * visit, Stack.stackList.Count(item => item.HasComponent<TheGame.Scripts.Dish.DishComp>()));
            }
            Assert.Equal(4, Stack.stackList.Count);
        }

        [Fact]
        public void StoveTicksOffItsIngredientsCooksOnceAndRefusesOthers()
        {
            // The stove refuses a lemon: the stack keeps its one item and a wrong-interaction
            // message appears.
            GoTo("LemonDispenser", 0.1f);
            GoTo("Stove", 0.2f);
            Assert.Single(Stack.stackList);
            Assert.Contains(EngineHost.AllGameObjects, go => go.name == "WrongInteractionMessage(Clone)");

            // Two tomatoes plus the lemon make 3 items, and cutting turns the tomatoes into pieces
            // for 5. The stove takes 2, leaving 3, and 1.5 s later a single tomato soup sits on
            // its holder.
            GoTo("TomatoDispenser", 0.25f);
            GoTo("CuttingBoard", 2.5f);
            Assert.Equal(5, Stack.stackList.Count);
            GoTo("Stove", 0.2f);
            Assert.Equal(3, Stack.stackList.Count);
            EngineHost.Run(1.5f);
            var holder = EntityOf("StoveHolder");
            var dish = holder.GetComponent<TheGame.Scripts.Combine.HolderComp>().heldEntity;
            Assert.Equal(TheGame.Scripts.Dish.DishComp.Type.TomatoSoup, dish.GetComponent<TheGame.Scripts.Dish.DishComp>().type);
            Assert.Single(Object.FindObjectsOfType<TheGame.Scripts.Dish.DishSerialized>());

            // Leaving and coming back to the holder picks the soup up onto the stack.
            player.position = Vector3.zero;
            EngineHost.Run(0.1f);
            GoTo("StoveHolder", 0.1f);
            Assert.Contains(dish, Stack.stackList);
        }

        [Fact]
        public void TrashTakesTheStackAndCountsIt()
        {
            // Clears the shared analytics list so the unlock event checked below comes from this
            // test.
            FirebaseAnalytics.loggedEvents.Clear();
            GoTo("TomatoDispenser", 0.5f);
            var items = Stack.stackList.ToArray();
            Assert.NotEmpty(items);

            GoTo("Trash", 1f);
            Assert.Empty(Stack.stackList);
            // Trashed items no longer exist in their world. The trash counter is stored in
            // PlayerPrefs as 1, and the matching unlock event is logged.
            Assert.All(items, item => Assert.False(item.world.Exists(item)));
            Assert.Equal(1, PlayerPrefs.GetInt("CrtTrash"));
            Assert.Contains("unlock_Trash_1:counter=1", FirebaseAnalytics.loggedEvents);
        }

        /// <summary>The player carries a dish made from the given prefab, as a station's holder hands it over.</summary>
        Entity Carry(GameObject dishPrefab)
        {
            // Pushes straight onto the player's stack, skipping the stations.
            var dish = Object.Instantiate(dishPrefab).GetComponent<GameObjectEntity>().Entity;
            Stack.Push(dish, true);
            return dish;
        }

        /// <summary>The coins beside the customer's table.</summary>
        static int Coins => EngineHost.AllGameObjects.Count(go => go.name == "Money(Clone)" &&
            Vector3.Distance(go.transform.position, GameObject.Find("MoneySpawnPos").transform.position) < 2f);

        [Fact]
        public void ServedCustomerEatsDropsItsPriceInMoneyAndThePickupRaisesTheCounter()
        {
            var customer = EntityOf("Customer");
            // Snapshots are taken before serving so the assertions check differences. Expected: 10
            // coins beside the table and income up by 10; after pickup, money up by 10 and the
            // counter showing it.
            var moneyBefore = LevelSaveData.Money;
            var incomeBefore = TestStats.instance.playerIncome;
            var dish = Carry(EntityOf("Stove").GetComponent<CombinerComp>().dishEntityPrefab);

            // Serving empties the stack. After 2 s the dish is gone and the dish icon stays hidden
            // while the money waits. The icon shows again once the coins are collected and
            // SpawnMoneyComp is removed.
            GoTo("Customer", 0.1f);
            Assert.Empty(Stack.stackList);
            EngineHost.Run(2f);
            Assert.False(dish.world.Exists(dish));
            Assert.Equal(10, Coins);
            Assert.Equal(incomeBefore + 10, TestStats.instance.playerIncome);
            Assert.True(GameObject.Find("CustomerModel1").activeSelf);
            Assert.False(customer.GetComponent<CustomerComp>().dishIcon.enabled);

            player.position = GameObject.Find("MoneySpawnPos").transform.position;
            EngineHost.Run(1.5f);
            Assert.Equal(0, Coins);
            Assert.Equal(moneyBefore + 10, LevelSaveData.Money);
            Assert.Equal($"{moneyBefore + 10}", GameObject.Find("MoneyCounter").GetComponent<Text>().text);
            Assert.True(customer.GetComponent<CustomerComp>().dishIcon.enabled);
            Assert.False(customer.HasComponent<SpawnMoneyComp>());
        }

        [Fact]
        public void CustomerRefusesADishItDidNotAskFor()
        {
            // Lemonade is not the tomato soup the customer asked for. The stack keeps it, exactly
            // one wrong-interaction message appears and no coins drop.
            var lemonade = Carry(EntityOf("JuiceMaker").GetComponent<JuiceMakerComp>().juiceDishEntityPrefab);
            GoTo("Customer", 1f);
            Assert.Equal(new[] { lemonade }, Stack.stackList);
            Assert.Single(EngineHost.AllGameObjects, go => go.name == "WrongInteractionMessage(Clone)");
            Assert.Equal(0, Coins);
        }

        [Fact]
        public void StandingOnAMoneyUnlockerPaysItBitByBitThenItsContentShowsAndTheUnlockIsSaved()
        {
            var unlocker = EntityOf("ShelfUnlocker");
            var unlockerObject = GameObject.Find("ShelfUnlocker");
            // The shelf costs 20. With 7 money the unlocker takes all 7, leaving 13 on its label.
            // With 30 it takes the remaining 13, leaving 17; it then shows the shelf, hides itself
            // and records an unlock event with id 1 and counter 1.
            LevelSaveData.Money = 7;
            GoTo("ShelfUnlocker", 1f);
            Assert.Equal(0, LevelSaveData.Money);
            Assert.Equal(13, unlocker.GetComponent<TheGame.Unlock.UnlockerComp>().nRemaining);
            Assert.Equal("13", GameObject.Find("ShelfUnlocker").GetComponent<TMPro.TextMeshPro>().text);
            Assert.Null(GameObject.Find("Shelf"));

            LevelSaveData.Money = 30;
            EngineHost.Run(1f);
            Assert.Equal(17, LevelSaveData.Money);
            Assert.True(GameObject.Find("Shelf").activeInHierarchy);
            Assert.False(unlockerObject.activeSelf);
            Assert.Contains(LevelSaveData.GetUnlockedEvents(), e => e.unlockerId == 1 && e.counter == 1);
            Assert.Contains("unlock_ShelfUnlocker_1:counter=1", FirebaseAnalytics.loggedEvents);
        }

        [Fact]
        public void AnUnlockedTablePlaysItsRevealEffectOnceBesideItsContentsEffect()
        {
            // Replacing the effect prefab with a plain named object makes its clones countable.
            // With the table content marked, unlocking should spawn two of them.
            Object.FindObjectOfType<PrefabReferences>().effect = EngineHost.AsPrefab(new GameObject("RevealEffect"));
            EntityOf("ShelfUnlockerContent").AddComponent(new TheGame.Unlock.TableContentComp());
            LevelSaveData.Money = 20;
            GoTo("ShelfUnlocker", 1.5f);
            Assert.True(GameObject.Find("Shelf").activeInHierarchy);
            Assert.Equal(2, Count("RevealEffect(Clone)"));
        }

        [Fact]
        public void RewardedUnlockerUnlocksWhenTheAdIsWatched()
        {
            // Entering the plant unlocker opens the rewarded panel. Clicking WatchButton should
            // unlock the plant and count one rewarded ad on the AppLovin handler.
            GoTo("PlantUnlocker", 0.5f);
            var panel = Object.FindObjectOfType<TheGame.Unlock.MoneyRewardedPanelMono>();
            Assert.True(panel.gameObject.activeSelf);
            Assert.Null(GameObject.Find("Plant"));
            GameObject.Find("WatchButton").GetComponent<Button>().Click();
            EngineHost.Run(0.2f);
            Assert.True(GameObject.Find("Plant").activeInHierarchy);
            Assert.Equal(1, ((TheGame.Scripts.Services.Ads.AppLovinAds)TheGame.Scripts.Services.Ads.AdService.Handler).rewardedShown);
        }

        [Fact]
        public void UnlockersPanelSlidesAwayWhenClosedAndShowsAgainOnTheNextVisit()
        {
            var errors = new System.Collections.Generic.List<string>();
            // Collects engine log lines that start with Error, so the test can require that none
            // appear while the panel slides away and reopens.
            EngineHost.logSink = line => { if (line.StartsWith("Error")) errors.Add(line); };
            GoTo("PlantUnlocker", 0.5f);
            var panel = Object.FindObjectOfType<TheGame.Unlock.MoneyRewardedPanelMono>();
            // After paying, the panel should slide to (-100, -100, 0) within 1.5 s. Leaving hides
            // it, and a new visit shows it away from that spot.
            GameObject.Find("PayButton").GetComponent<Button>().Click();
            EngineHost.Run(1.5f);
            AssertNear(new Vector3(-100f, -100f, 0f), panel.panelTransform.position);

            Leave();
            Assert.False(panel.gameObject.activeSelf);
            GoTo("PlantUnlocker", 0.5f);
            Assert.True(panel.gameObject.activeSelf);
            Assert.NotEqual(-100f, panel.panelTransform.position.x);
            Assert.Empty(errors);
        }

        /// <summary>
        /// Returns by reference, like Stack, so reads see the player's current component.
        /// </summary>
        ref TheGame.Scripts.Character.CharacterComp Character => ref playerEntity.GetComponent<TheGame.Scripts.Character.CharacterComp>();

        static int Count(string name) => EngineHost.AllGameObjects.Count(go => go.name == name);

        /// <summary>
        /// Going to the origin and running 0.1 s leaves the current area, so the next GoTo enters
        /// it anew.
        /// </summary>
        void Leave()
        {
            player.position = Vector3.zero;
            EngineHost.Run(0.1f);
        }

        [Fact]
        public void UpgradeStationsSellTheirNextLevelForItsPriceUntilMaxed()
        {
            // Speed costs 10: money goes from 25 to 15, speed becomes 7 and the next level is
            // priced 20. A second visit with 15 buys nothing and shows one no-money message.
            LevelSaveData.Money = 25;
            GoTo("SpeedUpgrade", 0.1f);
            Assert.Equal(15, LevelSaveData.Money);
            Assert.Equal(7f, Character.movementSpeed);
            Assert.Equal("20", GameObject.Find("SpeedUpgradePrice").GetComponent<TMPro.TextMeshPro>().text);

            Leave();
            GoTo("SpeedUpgrade", 0.1f);
            Assert.Equal(15, LevelSaveData.Money);
            Assert.Equal(7f, Character.movementSpeed);
            Assert.Equal(1, Count("NoMoneyMessage(Clone)"));

            // The cut upgrade reaches its last level at cut speed 2 and shows MAXED. Capacity then
            // costs 10 and raises capacity to 8. Revisiting the maxed cut station shows one maxed
            // message.
            GoTo("CutUpgrade", 0.1f);
            Assert.Equal(2f, Character.cutSpeed);
            Assert.Equal("MAXED", GameObject.Find("CutUpgradePrice").GetComponent<TMPro.TextMeshPro>().text);
            LevelSaveData.Money = 10;
            GoTo("CapacityUpgrade", 0.1f);
            Assert.Equal(8, Stack.capacity);
            Assert.Equal(0, LevelSaveData.Money);
            GoTo("CutUpgrade", 0.1f);
            Assert.Equal(1, Count("MaxedMessage(Clone)"));
        }

        [Fact]
        public void HireCenterSpawnsAHelperForItsPriceWhoseServingCountsAsHelperIncome()
        {
            // Hiring costs 15 (money goes from 20 to 5) and creates Helper0 with speed 5. The
            // second visit spawns no second helper and shows a maxed message.
            LevelSaveData.Money = 20;
            GoTo("HireCenter", 0.1f);
            Assert.Equal(5, LevelSaveData.Money);
            var helper = GameObject.Find("Helper0").GetComponent<GameObjectEntity>().Entity;
            Assert.Equal(5f, helper.GetComponent<TheGame.Scripts.Character.CharacterComp>().movementSpeed);
            Leave();
            GoTo("HireCenter", 0.1f);
            Assert.Equal(1, Count("Helper0"));
            Assert.Equal(1, Count("MaxedMessage(Clone)"));

            // A helper serving a customer earns as a helper.
            var helperIncome = TestStats.instance.helperIncome;
            // A soup is pushed straight onto the helper's own stack and the helper is placed at
            // the customer. Serving should raise helper income by 10 and drop 10 coins.
            var soup = Object.Instantiate(EntityOf("Stove").GetComponent<CombinerComp>().dishEntityPrefab).GetComponent<GameObjectEntity>().Entity;
            helper.GetComponent<TheGame.Scripts.Character.CharacterComp>().stackEntity.GetComponent<StackComp>().Push(soup, false);
            GameObject.Find("Helper0").transform.position = GameObject.Find("Customer").transform.position;
            EngineHost.Run(2f);
            Assert.Equal(helperIncome + 10, TestStats.instance.helperIncome);
            Assert.Equal(10, Coins);
        }

        /// <summary>The player quits, and a new run starts on the same persistent folder: the game's statics start over.</summary>
        static void Restart()
        {
            // Quit, Reset and ForgetSaveFiles run in this order before the player starts again.
            // The tests that call this then check what the new run restores.
            EngineHost.Quit();
            EngineHost.Reset();
            ForgetSaveFiles();
            StartTests.StartPlayer();
        }

        [Fact]
        public void MoneySettingsAndUnlocksAreRestoredWhenTheLevelStartsAgain()
        {
            // Settings start on. The shelf costs 20 out of 40, leaving 20, and the plant comes
            // from the ad. After the restart, money should be 20, sound still off, both unlocks
            // shown and two unlock events stored.
            Assert.True(PlayerData.SoundOn && PlayerData.MusicOn && PlayerData.VibrationOn);
            LevelSaveData.Money = 40;
            PlayerData.SoundOn = false;
            GoTo("ShelfUnlocker", 1f);
            GoTo("PlantUnlocker", 0.5f);
            GameObject.Find("WatchButton").GetComponent<Button>().Click();
            EngineHost.Run(0.2f);

            Restart();
            Assert.Equal(20, LevelSaveData.Money);
            Assert.False(PlayerData.SoundOn);
            Assert.True(GameObject.Find("Shelf").activeInHierarchy);
            Assert.True(GameObject.Find("Plant").activeInHierarchy);
            Assert.Null(GameObject.Find("ShelfUnlocker"));
            Assert.Equal(2, LevelSaveData.GetUnlockedEvents().Count);
        }

        [Fact]
        public void FirstRunTutorialPointsAtEachStepInTurnThenIsSavedAsDone()
        {
            // The arrow hovers 2 units above the current step's station: first the dispenser, then
            // the cutting board. After the board it is removed, the tutorial is saved as done and
            // the end is logged; a restart then shows no arrow.
            var arrow = GameObject.Find("TutorialArrow(Clone)").transform;
            AssertNear(GameObject.Find("TomatoDispenser").transform.position + Vector3.up * 2f, arrow.position);
            GoTo("TomatoDispenser", 0.1f);
            AssertNear(GameObject.Find("CuttingBoard").transform.position + Vector3.up * 2f, arrow.position);
            GoTo("CuttingBoard", 0.1f);
            Assert.Null(GameObject.Find("TutorialArrow(Clone)"));
            Assert.False(LevelSaveData.ShowTutorial);
            Assert.Contains("tutorial_end", FirebaseAnalytics.loggedEvents);

            Restart();
            Assert.Null(GameObject.Find("TutorialArrow(Clone)"));
        }

        [Fact]
        public void LevelStartsWithItsMoneyTargetsCoinsWhichThePlayerCollects()
        {
            // Five coins should lie within 1 unit of StartMoney, and walking there collects them
            // for +5.
            var target = GameObject.Find("StartMoney").transform.position;
            Assert.Equal(5, EngineHost.AllGameObjects.Count(go => go.name == "Money(Clone)" && Vector3.Distance(go.transform.position, target) <= 1f));
            var money = LevelSaveData.Money;
            GoTo("StartMoney", 1f);
            Assert.Equal(money + 5, LevelSaveData.Money);
        }
    }
}

/*
 * Builds the example's scenes in code instead of loading scene files: Register points the host at
 * the Resources folder and names three scene builders, two of which share BuildLevel. Small
 * helpers make the repeated parts: UI children, templates made through EngineHost.AsPrefab, and
 * stations that pair an interactable with a trigger area. BuildLevel fills the level controller's
 * prefab references, then calls the section builders in an order later sections depend on, and
 * ends with the camera, the joystick object and the player.
 */
using System;
using System.IO;
using BelmeLia;
using BelmeLia.Collectibles;
using BelmeLia.UI;
using Pelnelin.CameraSystems;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.UI;
using Pelnelin.SelsaNex.Input;
using Pelnelin.SelsaNex.SerializedComponents;
using TheGame.Scripts.CarrySystem;
using TheGame.Scripts.Character;
using TheGame.Scripts.Combine;
using TheGame.Scripts.Customer;
using TheGame.Scripts.Creative;
using TheGame.Scripts.Cut;
using TheGame.Scripts.Dish;
using TheGame.Scripts.Dispenser;
using TheGame.Scripts.Juice;
using TheGame.Scripts.Ingredient;
using TheGame.Scripts.Interaction;
using TheGame.Scripts.Message;
using TheGame.Scripts.Stack;
using TheGame.Scripts.Trash;
using TheGame.Scripts.Tutorial;
using TheGame.Scripts.AI;
using TheGame.Scripts.Upgrade;
using DefaultNamespace;
using TheGame.Unlock;
using Pelnelin.SelsaNex.PhysicsIntegration;
using TMPro;
using UnityEngine.AI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The scenes of the build, as the host registers them: what a Unity scene file would hold,
    /// built as GameObjects.
    /// </summary>
    public static class Scenes
    {
        /// <summary>Registers the game's Resources folder and the scenes: "Preload" (build index 0) and the two level scenes of the level list.</summary>
        public static void Register()
        {
            // The folder is looked up next to the program's binaries, so a Resources folder must
            // be shipped there with the example.
            Resources.AddFolder(Path.Combine(AppContext.BaseDirectory, "Resources"));
            // Program opens the first scene with LoadScene(0), so Preload has to stay the first
            // one registered.
            SceneManager.Register("Preload", BuildPreload);
            // Both level names run the same builder, so Level 1 and Level 2 hold identical content
            // and differ only in their scene name.
            SceneManager.Register("Level 1", BuildLevel);
            SceneManager.Register("Level 2", BuildLevel);
        }

        /// <summary>The first scene: Preload, the Firebase controller and the loading bar.</summary>
        public static void BuildPreload()
        {
            new GameObject("Preload").AddComponent<Preload>();
            new GameObject("Firebase").AddComponent<ControllerFirebase>();
            // Passing RectTransform to the constructor makes the object a UI element from the
            // start, which the Canvas and the child bar rely on.
            var loading = new GameObject("Loading", typeof(RectTransform));
            loading.AddComponent<Canvas>();
            // The bar image sits on a child named Bar; AddComponent returns the Image so it is
            // stored in LoadingMono's bar field in the same statement.
            loading.AddComponent<BelmeLia.UI.LoadingMono>().bar = Child(loading, "Bar").AddComponent<Image>();
        }

        /// <summary>
        /// SetParent without a second argument keeps the child's world position, which for a new
        /// object is the origin.
        /// </summary>
        static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name, typeof(RectTransform));
            child.transform.SetParent(parent.transform);
            return child;
        }

        /// <summary>
        /// The Image added here is fetched again with GetComponent by callers such as the settings
        /// toggles, which use it as their icon.
        /// </summary>
        static GameObject UIButton(GameObject parent, string name)
        {
            var button = Child(parent, name);
            button.AddComponent<Image>();
            button.AddComponent<Button>();
            button.AddComponent<ButtonMono>();
            return button;
        }

        /// <summary>A popup prefab: a canvas with one button.</summary>
        static GameObject Popup(string name, string buttonName)
        {
            var popup = new GameObject(name, typeof(RectTransform));
            popup.AddComponent<Canvas>();
            UIButton(popup, buttonName);
            // The caller keeps the object AsPrefab returns; the level's prefab references store
            // exactly that.
            return EngineHost.AsPrefab(popup);
        }

        /// <summary>A floating message prefab: a text that lives for two seconds.</summary>
        static GameObject Message(string name)
        {
            var message = new GameObject(name);
            message.AddComponent<MessageSerialized>().duration = 2f;
            // GetComponent fetches the MessageSerialized added one line earlier so its
            // serializedData can take the TextMeshPro on the same object.
            message.GetComponent<MessageSerialized>().serializedData.textMeshPro = message.AddComponent<TextMeshPro>();
            return EngineHost.AsPrefab(message);
        }

        /// <summary>An item prefab: an ingredient of the given type, cut into the given number of pieces (whole when none).</summary>
        static GameObject Ingredient(IngredientComp.Type type, int pieces = 0)
        {
            var item = new GameObject(type.ToString());
            item.AddComponent<IngredientSerialized>().serializedData.type = type;
            // With the default of zero pieces the item stays whole and gets no HowToCutSerialized:
            // Ingredient(Tomato, 2) gets two pieces, Ingredient(Lemon) none.
            if (pieces > 0)
            {
                var cut = item.AddComponent<HowToCutSerialized>();
                cut.pieces = new GameObjectEntity[pieces];
                for (var i = 0; i < pieces; i++)
                {
                    var piece = new GameObject(type + "Piece");
                    // Passing false keeps the piece's local transform at zero, so every piece
                    // starts at the item's origin.
                    piece.transform.SetParent(item.transform, false);
                    // Each piece starts inactive and is named from the type, such as TomatoPiece.
                    piece.SetActive(false);
                    piece.AddComponent<IngredientSerialized>().serializedData.type = type;
                    // GetComponent returns null when no GameObjectEntity is present, so this slot
                    // is filled only if adding IngredientSerialized brought one along.
                    cut.pieces[i] = piece.GetComponent<GameObjectEntity>();
                }
                // Only cut items set a piece height; whole items keep the default.
                cut.serializedData.pieceHeight = 0.15f;
            }
            return EngineHost.AsPrefab(item);
        }

        /// <summary>A dish prefab.</summary>
        static GameObject DishPrefab(DishComp.Type type)
        {
            var dish = new GameObject(type.ToString());
            dish.AddComponent<DishSerialized>().serializedData.type = type;
            return EngineHost.AsPrefab(dish);
        }

        /// <summary>
        /// Each call makes a new asset, so a dish listing Tomato twice holds two separate assets of
        /// the same type.
        /// </summary>
        static IngredientScriptable IngredientAsset(IngredientComp.Type type)
        {
            var asset = ScriptableObject.CreateInstance<IngredientScriptable>();
            asset.type = type;
            return asset;
        }

        /// <summary>The level's dishes: tomato soup from two cut tomatoes, lemonade from a lemon.</summary>
        public static DishScriptable TomatoSoup, Lemonade;

        /// <summary>
        /// Array.ConvertAll maps the listed types to assets in order; TomatoSoup's (Tomato, Tomato)
        /// becomes two IngredientScriptable entries.
        /// </summary>
        static DishScriptable DishAsset(DishComp.Type type, int price, params IngredientComp.Type[] ingredients)
        {
            var asset = ScriptableObject.CreateInstance<DishScriptable>();
            asset.type = type;
            asset.price = price;
            asset.ingredients = Array.ConvertAll(ingredients, IngredientAsset);
            return asset;
        }

        /// <summary>
        /// A holder is a station with a 2 by 2 trigger area instead of the default 3 by 3, plus
        /// HolderSerialized.
        /// </summary>
        static GameObject Holder(string name, Vector3 position)
        {
            var holder = Station(name, position, 2f);
            holder.AddComponent<HolderSerialized>();
            return holder;
        }

        /// <summary>
        /// Something characters use: an interactable with its animator, and a trigger area of the
        /// given size around it in which a character uses it.
        /// </summary>
        public static GameObject Station(string name, Vector3 position, float areaSize = 3f)
        {
            var station = new GameObject(name);
            station.transform.position = position;
            station.AddComponent<InteractionSerialized>();
            // The same Animator instance goes to AnimatorSerialized; later builders fetch it again
            // with GetComponent, as the cutting board's knife and the juice maker do.
            station.AddComponent<AnimatorSerialized>().animator = station.AddComponent<Animator>();
            // The area is a child placed with SetParent(false), so its trigger box is centered on
            // the station.
            var area = new GameObject(name + "Area");
            area.transform.SetParent(station.transform, false);
            // The box's width and depth come from areaSize and its height is fixed at 2; the
            // default of 3 gives a 3 × 2 × 3 box.
            area.AddComponent<BoxCollider>().size = new Vector3(areaSize, 2f, areaSize);
            area.GetComponent<BoxCollider>().isTrigger = true;
            area.AddComponent<TriggerSerialized>();
            // This link points at the station's GameObjectEntity and is null unless
            // InteractionSerialized brought one along.
            area.AddComponent<InteractionAreaSerialized>().interactableEntity = station.GetComponent<GameObjectEntity>();
            return station;
        }

        /// <summary>
        /// Spawn positions and spawned entities start as empty arrays, not null, and items come out
        /// 0.2 seconds apart.
        /// </summary>
        static void Dispenser(string name, Vector3 position, GameObject item) =>
            Station(name, position).AddComponent<DispenserSerialized>().serializedData =
                new DispenserComp { entityPrefab = item, spawnPositions = new Transform[0], spawnedEntities = new Pelnelin.Ecs.Entity[0], spawnDelay = 0.2f };

        /// <summary>
        /// The kitchen: a tomato dispenser to the right of the player's start, a bin to the left, a
        /// cutting board and a stove with its holder further right, a lemon dispenser and a juice
        /// maker with its holder behind.
        /// </summary>
        static void BuildKitchen()
        {
            // The dishes go into static fields here because BuildCustomer reads TomatoSoup later,
            // so the kitchen must be built before the customer.
            TomatoSoup = DishAsset(DishComp.Type.TomatoSoup, 10, IngredientComp.Type.Tomato, IngredientComp.Type.Tomato);
            Lemonade = DishAsset(DishComp.Type.Lemonade, 5, IngredientComp.Type.Lemon);
            // Tomatoes come cut-ready, with two pieces each.
            Dispenser("TomatoDispenser", new Vector3(6f, 0f, 0f), Ingredient(IngredientComp.Type.Tomato, 2));
            var board = Station("CuttingBoard", new Vector3(12f, 0f, 0f));
            // The board's own transform is the cut position, and its station Animator is also the
            // knife animator.
            board.AddComponent<CutterSerialized>().serializedData = new CutterComp { cutPosTransform = board.transform, knifeAnimator = board.GetComponent<Animator>() };
            // The holder is built before its stove so that the stove's holderEntity can point to
            // it.
            var stoveHolder = Holder("StoveHolder", new Vector3(18f, 0f, 6f));
            var stove = Station("Stove", new Vector3(18f, 0f, 0f));
            // Soup takes one second to prepare, the stove itself is the pot center, and there are
            // no ingredient icons.
            stove.AddComponent<CombinerSerialized>().serializedData = new CombinerComp
            {
                dish = TomatoSoup, dishEntityPrefab = DishPrefab(DishComp.Type.TomatoSoup), preparationDuration = 1f,
                potCenter = stove.transform, ingredientIcons = new IngredientIcon[0]
            };
            stove.GetComponent<CombinerSerialized>().holderEntity = stoveHolder.GetComponent<GameObjectEntity>();
            Dispenser("LemonDispenser", new Vector3(6f, 0f, -8f), Ingredient(IngredientComp.Type.Lemon));
            var juiceHolder = Holder("JuiceHolder", new Vector3(18f, 0f, -14f));
            var juicer = Station("JuiceMaker", new Vector3(18f, 0f, -8f));
            // The juice maker takes the same IngredientScriptable that Lemonade holds, not a new
            // asset.
            juicer.AddComponent<JuiceMakerSerialized>().serializedData = new JuiceMakerComp
            {
                juiceMakerAnimator = juicer.GetComponent<Animator>(), ingredient = Lemonade.ingredients[0], juiceDishEntityPrefab = DishPrefab(DishComp.Type.Lemonade)
            };
            juicer.GetComponent<JuiceMakerSerialized>().holderEntity = juiceHolder.GetComponent<GameObjectEntity>();
            var trash = Station("Trash", new Vector3(-6f, 0f, 0f));
            // The lid is an empty child at the bin's origin and serves only as the bin's target
            // position.
            var lid = new GameObject("Lid");
            lid.transform.SetParent(trash.transform, false);
            trash.AddComponent<TrashSerialized>().serializedData.targetPos = lid.transform;
        }

        /// <summary>
        /// A customer at a table in front of the stove's holder, wanting tomato soup: two customer
        /// models take turns, the money piles beside the table.
        /// </summary>
        static void BuildCustomer()
        {
            // The table stands at z = 12, six units beyond the stove holder at (18, 0, 6).
            var table = Station("Customer", new Vector3(18f, 0f, 12f));
            // The dish icon is a SpriteRenderer on the table itself, and the table's transform
            // also stands in as the mouth.
            var comp = new CustomerComp
            {
                waitDuration = 1f, dish = TomatoSoup, dishIcon = table.AddComponent<SpriteRenderer>(),
                moneySpawnPos = new GameObject("MoneySpawnPos").transform, mouthTransform = table.transform,
                eatingParticleEntityPrefab = EngineHost.AsPrefab(new GameObject("EatingParticle")),
                customerContainerTransform = new GameObject("Customers").transform, customers = new CustomerModel[2]
            };
            // The money spawn point is a root object set in world space, six units right of the
            // table at (24, 0, 12).
            comp.moneySpawnPos.position = new Vector3(24f, 0f, 12f);
            // The container keeps a zero local offset under the table, and every model is parented
            // to it.
            comp.customerContainerTransform.SetParent(table.transform, false);
            for (var i = 0; i < comp.customers.Length; i++)
            {
                var model = new GameObject("CustomerModel" + i);
                model.transform.SetParent(comp.customerContainerTransform, false);
                // Each model holds its own Animator, and its own transform is where its eating
                // particle spawns.
                comp.customers[i] = new CustomerModel { customer = model, customerAnimator = model.AddComponent<Animator>(), eatingParticleSpawnPos = model.transform };
            }
            table.AddComponent<CustomerSerialized>().serializedData = comp;
        }

        /// <summary>
        /// Unlockers in front of the player's start: a shelf for 20 money and a plant for a
        /// rewarded ad (its own panel offers the ad), each hidden until unlocked.
        /// </summary>
        static void BuildUnlockers()
        {
            // Each unlocker has its own id: the shelf is 1 and costs 20 money, the plant is 2 and
            // has price 0 because it is unlocked by a rewarded ad.
            Unlocker("ShelfUnlocker", 1, new Vector3(0f, 0f, 8f), 20, UnlockerComp.Type.MoneyOnly);
            var plant = Unlocker("PlantUnlocker", 2, new Vector3(-8f, 0f, 8f), 0, UnlockerComp.Type.RewardedOnly);
            var panel = new GameObject("PlantPanel", typeof(RectTransform)).AddComponent<MoneyRewardedPanelMono>();
            // The chained assignment uses the panel's own RectTransform as both canvas and
            // panelTransform; the cast holds because the object was made with a RectTransform.
            panel.canvas = panel.panelTransform = (RectTransform)panel.transform;
            panel.pos = plant.transform;
            panel.rewardedButton = Child(panel.gameObject, "WatchButton").AddComponent<Button>();
            panel.payButton = Child(panel.gameObject, "PayButton").AddComponent<Button>();
            panel.priceText = panel.gameObject.AddComponent<TextMeshProUGUI>();
            // The panel starts hidden; only the plant's unlocker data refers to it.
            panel.gameObject.SetActive(false);
            plant.GetComponent<UnlockerSerialized>().serializedData.moneyRewardedPanelMono = panel;
        }

        static GameObject Unlocker(string name, int id, Vector3 position, int price, UnlockerComp.Type type)
        {
            // The content is named without the Unlocker suffix and sits three units toward +z:
            // ShelfUnlocker at (0, 0, 8) gives Shelf at (0, 0, 11).
            var content = new GameObject(name.Replace("Unlocker", ""));
            content.transform.position = position + Vector3.forward * 3f;
            // The content starts inactive and has no serialized component, so its GameObjectEntity
            // is added explicitly on the next line.
            content.SetActive(false);
            var unlockable = new GameObject(name + "Content");
            unlockable.AddComponent<UnlockableContentSerialized>().contentEntity = content.AddComponent<GameObjectEntity>();
            var unlocker = Station(name, position);
            var serialized = unlocker.AddComponent<UnlockerSerialized>();
            // This relies on UnlockableContentSerialized having brought a GameObjectEntity;
            // without one the link is null.
            serialized.unlockableEntity = unlockable.GetComponent<GameObjectEntity>();
            // The full name is the event name and the caller's id is the unique id; the price text
            // is a TextMeshPro on the unlocker itself.
            serialized.serializedData = new UnlockerComp { priceText = unlocker.AddComponent<TextMeshPro>(), eventName = name, uniqueId = id };
            // Price and unlocker type go to SetUnlockPriceSerialized, not to UnlockerComp.
            var setPrice = unlocker.AddComponent<SetUnlockPriceSerialized>();
            setPrice.price = price;
            setPrice.serializedData.unlockerType = type;
            return unlocker;
        }

        /// <summary>
        /// Upgrade stations behind the player's start (movement speed 7 then 9, cutting speed 2,
        /// capacity 8) and a hire center left of the bin whose one helper costs 15.
        /// </summary>
        static void BuildUpgradesAndHire()
        {
            // The speed station lists its levels in order: speed 7 for 10 money, then speed 9 for
            // 20.
            UpgradeStation("SpeedUpgrade", new Vector3(0f, 0f, -8f), new UpgradePrice { upgrade = new MovementSpeedUpgrade { movementSpeed = 7f }, price = 10 },
                new UpgradePrice { upgrade = new MovementSpeedUpgrade { movementSpeed = 9f }, price = 20 });
            UpgradeStation("CutUpgrade", new Vector3(-8f, 0f, -8f), new UpgradePrice { upgrade = new CutSpeedUpgrade { cutSpeed = 2f }, price = 10 });
            UpgradeStation("CapacityUpgrade", new Vector3(-16f, 0f, -8f), new UpgradePrice { upgrade = new CapacityUpgrade { capacity = 8 }, price = 10 });

            // The helper has the player's nav agent, character, stack and collider, but no
            // joystick listener, camera follow, grid placement, carry or playersStack flag.
            var helper = new GameObject("Helper");
            helper.AddComponent<NavMeshAgent>();
            helper.AddComponent<NavAgentSerialized>().serializedData.speedArc = 720f;
            helper.AddComponent<CharacterSerialized>();
            helper.AddComponent<StackSerialized>();
            helper.AddComponent<CapsuleCollider>();
            var center = Station("HireCenter", new Vector3(-14f, 0f, 0f));
            // The hire center is both the spawn and the activation point, and the single price
            // entry means one helper for 15.
            center.AddComponent<HireCenterSerialized>().serializedData = new HireCenterComp
            {
                helperEntityPrefab = EngineHost.AsPrefab(helper), spawnPos = center.transform, activatePos = center.transform, prices = new[] { 15 }
            };
        }

        /// <summary>
        /// The level text is a TextMeshPro on a separate root object, such as SpeedUpgradePrice,
        /// not parented to the station; the station name also names the upgrade and its setup.
        /// </summary>
        static void UpgradeStation(string name, Vector3 position, params UpgradePrice[] upgrades) =>
            Station(name, position).AddComponent<UpgradeSerialized>().serializedData = new HelperUpgradeComp
            {
                upgradeName = name, upgradeLevelText = new GameObject(name + "Price").AddComponent<TMPro.TextMeshPro>(),
                upgradeSetup = new UpgradePriceSetup { name = name, upgrades = upgrades }
            };

        /// <summary>The first run's tutorial: take tomatoes at their dispenser, then cut them on the board.</summary>
        static void BuildTutorial()
        {
            // Array index becomes the step order: the tomato dispenser is step 0 and the cutting
            // board step 1.
            var steps = new[] { "TomatoDispenser", "CuttingBoard" };
            for (var i = 0; i < steps.Length; i++)
            {
                var step = new GameObject("Tutorial" + steps[i]);
                var serialized = step.AddComponent<TutorialInteractionSerialized>();
                serialized.serializedData.order = i;
                // GameObject.Find returns null for a name it cannot find, so running this before
                // BuildKitchen or renaming a station makes GetComponent throw a
                // NullReferenceException.
                serialized.interactableEntity = GameObject.Find(steps[i]).GetComponent<GameObjectEntity>();
            }
        }

        /// <summary>What creative mode works on: the red walls (a material group) and a decor that shows or hides.</summary>
        static void BuildDecor()
        {
            var walls = new GameObject("Walls");
            var wallRenderer = walls.AddComponent<MeshRenderer>();
            // The cast picks the Shader overload of the Material constructor; the material's color
            // is red.
            wallRenderer.sharedMaterial = new Material((Shader)null) { color = Color.red };
            var group = walls.AddComponent<MaterialChangerMono>();
            group.groupName = "Walls";
            // The group covers the single wall renderer under the group name Walls.
            group.renderers = new Renderer[] { wallRenderer };
            new GameObject("Decor").AddComponent<ShowHideMono>().name = "Decor";
        }

        /// <summary>The money the level starts with: five coins laid near the player's start.</summary>
        static void BuildStartMoney()
        {
            var target = new GameObject("StartMoney");
            target.transform.position = new Vector3(0f, 0f, 16f);
            // Five coins spread within radius 1 around (0, 0, 16).
            target.AddComponent<TheGame.Scripts.MoneySpawnTargetSerialized>().serializedData = new TheGame.Scripts.MoneySpawnTargetComp { nMoney = 5, radius = 1f };
        }

        /// <summary>A coin: an entity on the Money layer with a collider the player's pickup finds.</summary>
        static GameObject MoneyPrefab(string name = "Money")
        {
            // The prefab name doubles as the layer name, Money or MoneyCollider, so both layers
            // must exist for NameToLayer to find them.
            var money = new GameObject(name) { layer = LayerMask.NameToLayer(name) };
            money.AddComponent<GameObjectEntity>();
            money.AddComponent<SphereCollider>().radius = 0.2f;
            return EngineHost.AsPrefab(money);
        }

        /// <summary>The in-game UI: the level number, the money counter at the top of the screen, the pause button with its menu of settings toggles.</summary>
        static void BuildUI()
        {
            var canvas = new GameObject("Canvas", typeof(RectTransform));
            canvas.AddComponent<Canvas>();
            var levelText = Child(canvas, "LevelText");
            levelText.AddComponent<TextSerialized>().text = levelText.AddComponent<Text>();
            var moneyCounter = Child(canvas, "MoneyCounter");
            // The counter is placed in screen pixels, centered horizontally and 100 pixels below
            // the top; a 1080 × 1920 screen gives (540, 1820).
            moneyCounter.transform.position = new Vector3(Screen.width / 2f, Screen.height - 100f, 0f);
            moneyCounter.AddComponent<CollectibleUISerialized>().serializedData = new CollectibleUIComp
            {
                collectibleIconRectTransform = (RectTransform)Child(moneyCounter, "MoneyIcon").transform,
                textRectTransform = (RectTransform)moneyCounter.transform, collectibleText = moneyCounter.AddComponent<Text>(), scaleEffectDuration = 0.2f
            };
            var pauseMenu = Child(canvas, "PauseMenu");
            // The pause menu and the tint start hidden, and the pause button's data gets both.
            pauseMenu.SetActive(false);
            var tint = Child(canvas, "Tint").AddComponent<Image>();
            tint.enabled = false;
            UIButton(canvas, "PauseButton").AddComponent<PauseButtonSerialized>().serializedData =
                new PauseButtonComp { pauseMenuContainer = (RectTransform)pauseMenu.transform, tintImage = tint };
            // One toggle is made for each SettingsType value, named for example after the type
            // plus Toggle, and the Image that UIButton added is reused as its icon.
            foreach (SettingsToggleComp.SettingsType type in Enum.GetValues(typeof(SettingsToggleComp.SettingsType)))
            {
                var toggle = UIButton(pauseMenu, type + "Toggle");
                toggle.AddComponent<SettingsToggleSerialized>().serializedData = new SettingsToggleComp
                {
                    type = type, icon = toggle.GetComponent<Image>(), enabledColor = Color.white, disabledColor = Color.gray
                };
            }
        }

        /// <summary>A level: its controller with prefab references and settings, a camera that follows the player, the UI, the joystick and the player.</summary>
        public static void BuildLevel()
        {
            var controller = new GameObject("LevelController");
            var levelController = controller.AddComponent<LevelController>();
            levelController.prefabReferences = controller.AddComponent<PrefabReferences>();
            levelController.prefabReferences.levelCompletePopup = Popup("LevelCompletePopup", "Continue");
            levelController.prefabReferences.levelFailedPopup = Popup("LevelFailedPopup", "Restart");
            levelController.prefabReferences.maxedMessage = Message("MaxedMessage");
            levelController.prefabReferences.noMoneyMessage = Message("NoMoneyMessage");
            levelController.prefabReferences.wrongInteractionMessage = Message("WrongInteractionMessage");
            levelController.prefabReferences.rightInteractionMessage = Message("RightInteractionMessage");
            levelController.prefabReferences.moneyEntity = MoneyPrefab();
            levelController.prefabReferences.tutorialArrowPrefab = EngineHost.AsPrefab(new GameObject("TutorialArrow"));
            // The two money prefabs differ only in name and layer.
            levelController.prefabReferences.moneyEntityNonInteractive = MoneyPrefab("MoneyCollider");
            BuildUI();
            // BuildKitchen runs before BuildCustomer and BuildTutorial, which read its dishes and
            // look up its stations by name.
            BuildKitchen();
            BuildCustomer();
            BuildUnlockers();
            BuildUpgradesAndHire();
            BuildTutorial();
            BuildDecor();
            BuildStartMoney();
            // These are the starting values the upgrades build on: speed 5 goes to 7 or 9, cutting
            // 1 to 2, capacity 6 to 8.
            controller.AddComponent<LevelSettingsMono>().levelSettings = new LevelSettings
            {
                playerMovementSpeed = 5f,
                playerCuttingSpeed = 1f,
                playerCapacity = 6
            };

            // The MainCamera tag makes this the camera Camera.main returns, which DestroySystem
            // and Program's report read.
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(0f, 20f, -12f);
            // The camera sits 20 units up and 12 back, pitched 55 degrees down toward the kitchen.
            camera.transform.rotation = Quaternion.Euler(55f, 0f, 0f);
            camera.AddComponent<CameraSerialized>().serializedData.camera = camera.GetComponent<Camera>();

            var ui = new GameObject("BelmeLia");
            // The Joystick is added on the same object and handed to BelmeLia, whose Joystick
            // property Program's report reads.
            ui.AddComponent<BelmeLia.BelmeLia>().Joystick = ui.AddComponent<Joystick>();

            // The Player tag is how Program's report finds this object with FindWithTag.
            var player = new GameObject("Player") { tag = "Player" };
            player.AddComponent<NavMeshAgent>();
            player.AddComponent<NavAgentSerialized>().serializedData.speedArc = 720f;
            player.AddComponent<CharacterSerialized>();
            player.AddComponent<JoystickListenerSerialized>();
            // Setting playersStack to true is what sets this stack apart from the helper's.
            player.AddComponent<StackSerialized>().serializedData.playersStack = true;
            player.AddComponent<CapsuleCollider>();
            player.AddComponent<CamTargetFollowSerialized>().serializedData = new CamTargetFollowComp
            {
                camInitLocalPos = camera.transform.position, camMinSpeed = 8f, camExtraSpeedFromDistanceMultiplier = 12f
            };
            var stackPoint = new GameObject("StackPoint");
            stackPoint.transform.SetParent(player.transform);
            // The player is at the origin, so the stack point sits one unit up and 0.6 forward;
            // its transform is the placement center.
            stackPoint.transform.localPosition = new Vector3(0f, 1f, 0.6f);
            player.AddComponent<GridPlacementSerialized>().serializedData = new GridPlacementComp
            {
                placementCenter = stackPoint.transform, elementHeight = 0.3f,
                topSpring = new Spring { spring = 60f, damping = 12f, offsetAmount = 0.3f },
                midSpring = new Spring { spring = 80f, damping = 14f, offsetAmount = 0.15f }
            };
            // Carry capacity is set to 4 here, apart from the level setting of 6.
            player.AddComponent<CarrySerialized>().serializedData.capacity = 4;
            var model = new GameObject("Model");
            model.transform.SetParent(player.transform);
            // The Animator sits on the child Model rather than on the player root, and
            // AnimatorSerialized receives that child's instance.
            player.AddComponent<AnimatorSerialized>().animator = model.AddComponent<Animator>();
        }
    }
}

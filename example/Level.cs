/*
 * Builds the level scenes in code. Build lays out a 3 x 3 grid of rooms with Room, joins
 * neighbours with Gate, and places the player, a goblin, pickups, a ghost, the target and two
 * wormholes. Gate calls Link twice, and each call grows one room's linked_rooms array by one
 * entry, so a gate links its rooms both ways. The order matters: the LevelCanvas is built before
 * Core, which needs its Canvas, and before the wormholes, which need its picker button; Core runs
 * before the target, which holds the GamePlayManager it returns. LevelCanvas builds the level's UI
 * panels and the power-up prefabs that LevelUIScript holds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Make;

/// <summary>
/// The level scenes. A 3 x 3 grid of rooms, 4 units apart, named R{column}{row}:
///
///   R02 ghost          R12 wormhole B       R22 target
///   R01 mystery room,  R11 trigger room     R21
///       wormhole A,
///       landmine pickup
///   R00 player         R10 key              R20 goblin
///
/// Gates: blue open R00-R10, R00-R01, R11-R12; green open R10-R11, R01-R02 and closed R02-R12;
/// brown closed R01-R11; red closed R10-R20, R11-R21, R21-R22; yellow open R20-R21; a trigger
/// gate R12-R22 that entering R11 opens.
/// </summary>
public static class Level
{
    /// <summary>
    /// Room centres are Spacing apart and each room's box collider is Spacing wide, so neighbouring
    /// boxes meet at their edges; R12 sits at (4, 8).
    /// </summary>
    public const float Spacing = 4;

    public static GameObject Room(string name, float x, float y, int capacity = 1)
    {
        // The room keeps the "Room" tag and is placed at (x, y) with z left as it was.
        GameObject room = Object(name, null, "Room").At(x, y);
        room.With<SpriteRenderer>();
        room.Box(Spacing);
        room.With<RoomScript>(r =>
        {
            r.capacity = capacity;
            // Starts as an empty array rather than null, because Link appends to it.
            r.linked_rooms = new LinkedRoom[0];
        });
        return room;
    }

    /// <summary>
    /// A gate on the wall between two neighbouring rooms, linking them both ways. Between rooms
    /// side by side it stands upright (90 degrees); between rooms one above the other it lies flat.
    /// </summary>
    public static GameObject Gate(GameObject a, GameObject b, string type, bool open, GameObject shatter = null)
    {
        // Only the two room centres are needed; which one is a and which is b decides the gate's
        // name, such as GateR00R10.
        Vector3 pa = a.transform.position, pb = b.transform.position;
        // The gate sits halfway between the centres: R00 at (0, 0) and R10 at (4, 0) give (2, 0).
        GameObject gate = Object("Gate" + a.name + b.name, null, "Gate").At((pa.x + pb.x) / 2, (pa.y + pb.y) / 2);
        // Equal y means the rooms are side by side, so the gate turns 90 degrees to stand in the
        // wall between them; otherwise it keeps 0.
        gate.transform.rotation = Quaternion.Euler(0, 0, pa.y == pb.y ? 90 : 0);
        gate.Box(0.8f);
        gate.With<AudioSource>();
        gate.With<GateScript>(g =>
        {
            g.type = type;
            g.isOpen = open;
        });
        // Frame is created before Door, so Frame is the gate's child 0 and Door its child 1.
        Object("Frame", gate).With<SpriteRenderer>();
        GameObject door = Object("Door", gate);
        // Only a trigger gate's door gets a sprite and the shatter effect; every other door gets
        // an Animator instead.
        if (type == "TriggerGate")
        {
            door.With<SpriteRenderer>();
            door.With<TriggerGateScript>(t => t.gateShatter = shatter);
        }
        else
        {
            door.With<Animator>();
        }
        // One call per direction, so each room lists the other with this same gate.
        Link(a, b, gate);
        Link(b, a, gate);
        return gate;
    }

    static void Link(GameObject from, GameObject to, GameObject gate)
    {
        RoomScript room = from.GetComponent<RoomScript>();
        // Append and ToArray build a new array one entry longer; nothing checks for a room that is
        // already listed, so a second Gate for the same pair adds a second entry.
        room.linked_rooms = room.linked_rooms.Append(new LinkedRoom { Room = to, gates = new[] { gate } }).ToArray();
    }

    public static GameObject Player(GameObject room)
    {
        // The player starts at the room's centre, and PlayerScript.Room names that same room.
        GameObject player = Object("Player", null, "Player").At(room.transform.position.x, room.transform.position.y);
        player.With<SpriteRenderer>();
        player.With<Animator>();
        player.Box(0.5f);
        player.With<PlayerAnimController>();
        player.With<PlayerFadding>();
        player.With<PlayerScript>(p => p.Room = room);
        player.With<PlayerMovement>(m =>
        {
            m.speed = 4;
            // The walking sound is an AudioSource on the player object itself, added inside the
            // callback.
            m.playerWalking = player.With<AudioSource>();
        });
        return player;
    }

    public static GameObject Goblin(string name, GameObject room)
    {
        // Tagged "Dragon" rather than Goblin; Host.Show finds goblins by that tag.
        GameObject goblin = Object(name, null, "Dragon").At(room.transform.position.x, room.transform.position.y);
        goblin.With<SpriteRenderer>();
        goblin.With<Animator>();
        goblin.Box(0.5f);
        goblin.With<GoblinAKADragonAnimController>();
        goblin.With<DragonScript>(d =>
        {
            d.Room = room;
            // Each sound gets its own child object named after the goblin, such as GoblinDieSound,
            // so several goblins keep apart.
            d.goblinDieing = Object(name + "DieSound", goblin).With<AudioSource>();
            d.goblinAttacking = Object(name + "AttackSound", goblin).With<AudioSource>();
        });
        goblin.With<DragonMovement>(m =>
        {
            m.speed = 4;
            m.goblinWalking = Object(name + "WalkSound", goblin).With<AudioSource>();
        });
        return goblin;
    }

    /// <summary>
    /// The camera, the game-play manager and the level's data, around rooms built by the caller.
    /// </summary>
    public static GamePlayManager Core(Canvas levelCanvas, string nextLevel, float boundMax, params int[] tutorials)
    {
        GameObject camera = Object("Main Camera", null, "MainCamera");
        // The camera starts over the middle of the bounds, 10 units back: boundMax 8 gives (4, 4,
        // -10), the centre of R11.
        camera.transform.position = new Vector3(boundMax / 2, boundMax / 2, -10);
        camera.With<Camera>();
        camera.With<CameraStart>();
        camera.With<CameraMovement>();
        Object("LevelSpecificData", null, "LevelSpecificData").With<LevelSpecificDataScript>(d =>
        {
            d.zoomMax = 8;
            // The level starts with one key, and the key offer can be made twice, one key each
            // time.
            d.keysAvailable = 1;
            d.offerKeys = 2;
            d.keysOnEachOffer = 1;
            // The same bound on both axes, since the grid is square.
            d.xBoundMax = boundMax;
            d.yBoundMax = boundMax;
            // The tutorial numbers passed in become the list; the first level passes 0 and 1, the
            // second none.
            d.tutorialsToShow = tutorials.ToList();
            d.sureGift = Gift("Coins", 10);
            d.giftOnSuccess = Gift("Diamonds", 5);
        });
        // Returns the GamePlayManager component itself, which Build hands to the target room.
        return Object("GamePlayManager", null, "GamePlayManager").With<GamePlayManager>(g =>
        {
            g.LevelCanvas = levelCanvas;
            g.nextLevelName = nextLevel;
        });
    }

    public static void Build(string nextLevel, params int[] tutorials)
    {
        // Indexed [column, row], so r[2, 1] is R21 at (8, 4).
        GameObject[,] r = new GameObject[3, 3];
        for (int column = 0; column < 3; column++)
        {
            for (int row = 0; row < 3; row++)
            {
                r[column, row] = Room("R" + column + row, column * Spacing, row * Spacing);
            }
        }
        // The shatter prefab exists before the gates, because the trigger gate takes it.
        GameObject shatter = Prefab(Object("GateShatter").With<ParticleSystem>().gameObject);
        Gate(r[0, 0], r[1, 0], "BlueGate", true);
        Gate(r[0, 0], r[0, 1], "BlueGate", true);
        Gate(r[1, 1], r[1, 2], "BlueGate", true);
        Gate(r[1, 0], r[1, 1], "GreenGate", true);
        Gate(r[0, 1], r[0, 2], "GreenGate", true);
        Gate(r[0, 2], r[1, 2], "GreenGate", false);
        Gate(r[0, 1], r[1, 1], "BrownGate", false);
        Gate(r[1, 0], r[2, 0], "RedGate", false);
        Gate(r[1, 1], r[2, 1], "RedGate", false);
        Gate(r[2, 1], r[2, 2], "RedGate", false);
        Gate(r[2, 0], r[2, 1], "YellowGate", true);
        // The one trigger gate, R12 to R22, starts closed; TriggerRoom on R11 is given it.
        GameObject triggerGate = Gate(r[1, 2], r[2, 2], "TriggerGate", false, shatter);
        r[1, 1].With<TriggerRoom>(t => t.triggerGates = new[] { triggerGate });
        r[0, 1].With<MystryRoom>();

        GameObject player = Player(r[0, 0]);
        Goblin("Goblin", r[2, 0]);
        // The key sits at R10's centre, (Spacing, 0).
        Object("Key").At(Spacing, 0).Box(0.5f).gameObject.With<KeyCollectable>();
        Object("LandminePickup").Box(0.5f).gameObject.With<SaveCollectable>(s =>
        {
            s.room = r[0, 1];
            // The pickup is tied to R01 by its room field and to the asset named "Landmine".
            s.assetName = "Landmine";
        });
        GameObject ghost = Object("Ghost");
        ghost.Box(0.5f);
        ghost.With<ParticleSystem>();
        ghost.With<GhostScript>(g =>
        {
            g.Room = r[0, 2];
            // Red for the goblin, blue for the player.
            g.DragonColor = new Color(1, 0, 0);
            g.PlayerColor = new Color(0, 0, 1);
        });

        // Built before Core, which needs its Canvas, and before the wormholes, which take its
        // picker button.
        LevelCanvas canvas = new LevelCanvas();
        // The bound 2 * Spacing is 8, the largest room coordinate on either axis.
        GamePlayManager manager = Core(canvas.canvas, nextLevel, 2 * Spacing, tutorials);

        GameObject target = Object("TargetRoom");
        target.Box(0.5f);
        target.With<AudioSource>();
        Particles("SparkOne", target);
        Particles("SparkTwo", target);
        target.With<TargetRoom>(t =>
        {
            t.Room = r[2, 2];
            // Holds the manager that Core returned.
            t.gamePlayManager = manager;
        });

        // Both holes are created first so each can point at the other in the loop below.
        GameObject holeA = Object("WormHoleA", null, "WormHole");
        GameObject holeB = Object("WormHoleB", null, "WormHole");
        // Each tuple is (hole, its room, the other hole): A sits in R01 and leads to B; B sits in
        // R12 and leads to A.
        foreach (var (hole, room, other) in new[] { (holeA, r[0, 1], holeB), (holeB, r[1, 2], holeA) })
        {
            hole.Box(0.5f);
            hole.With<WormHoleScript>(w =>
            {
                w.Room = room;
                w.otherWormHole = other;
                // Both holes share the one picker button on the level canvas.
                w.WormholePickerButton = canvas.ui.wormholePickerButton;
            });
        }
    }

    /// <summary>
    /// The level's canvas: child 0 is the main panel that the fail panel hides.
    /// </summary>
    public class LevelCanvas
    {
        public readonly Canvas canvas;
        public readonly LevelUIScript ui;

        public LevelCanvas()
        {
            // All level scripts that manage panels share this one canvas object.
            GameObject go = Object("LevelCanvas");
            canvas = go.With<Canvas>();
            LevelPanelScript panels = go.With<LevelPanelScript>();
            go.With<LevelLoader>();
            ui = go.With<LevelUIScript>();

            // Created before any other child of the canvas, so it is child 0.
            GameObject main = Object("MainPanel", go, "MainPanel");
            // The pause button gets two listeners: one shows the pause menu, the other pauses the
            // game.
            Button("PauseButton", main, panels.ShowPauseMenu, panels.PauseGame);
            Button("ZoomButton", main, ui.Zoom);
            Button("FocusButton", main, ui.FocusBackToPlayer);
            Button("PassButton", main, ui.PassMovementToDragon);
            Button("GiftOfferButton", main, panels.ShowLevelOfferPanel);
            // Each power-up field holds the slot object, not its button.
            ui.keysButton = Slot("Keys", main, panels.ShowOfferKeyPanel);
            ui.landmineButton = Slot("Landmine", main, ui.RequestLandmine);
            ui.magicEscapeButton = Slot("MagicEscape", main, ui.RequestMagicEscape);
            ui.powerProtectorXButton = Slot("PowerProtectorX", main, ui.RequestPowerProtectorX);
            ui.magicPotionButton = Slot("MagicPotion", main, ui.RequestMagicPotion);
            // The picker is a holder on the main panel whose child button calls StartTransfer; the
            // wormholes get this holder.
            ui.wormholePickerButton = Object("WormholePicker", main);
            WormholePickerButton picker = ui.wormholePickerButton.With<WormholePickerButton>();
            GameObject pickerButton = Button("WormholePickerButton", ui.wormholePickerButton, picker.StartTransfer).gameObject;
            Image("RingOne", pickerButton);
            Image("RingTwo", pickerButton);
            GameObject indicator = Object("InputIndicator", main);
            indicator.With<Image>();
            indicator.With<Indicator>(i =>
            {
                // Green when on, mid grey when off.
                i.onColor = new Color(0, 1, 0);
                i.offColor = new Color(0.5f, 0.5f, 0.5f);
            });
            GameObject sureGift = Object("SureGift", main);
            sureGift.With<SureGiftScript>(s =>
            {
                // The image and amount text are made inside the callback, as children of SureGift.
                s.giftImage = Image("SureGiftImage", sureGift);
                s.giftAmount = Text("SureGiftAmount", sureGift);
            });

            // Starts inactive, like every panel below; only the main panel shows at first.
            panels.pauseMenu = Object("PauseMenu", go, null, false);
            Button("ResumeButton", panels.pauseMenu, panels.BackToGameFromPauseMenu, panels.ResumeGame);
            Button("PauseMenuButton", panels.pauseMenu, () => panels.ShowLevelMenu("EpisodesPanel"));
            Button("RestartButton", panels.pauseMenu, panels.ReloadThisLevel);

            panels.levelFailMenu = Object("LevelFailPanel", go, null, false);
            panels.levelFailMenu.With<LevelFailPanel>(f =>
            {
                // The lock image and next-level button are created in the callback, so they come
                // before the retry and menu buttons in the panel.
                f.lockImage = Image("FailNextLock", panels.levelFailMenu).gameObject;
                f.nextLevelButton = Button("FailNextButton", panels.levelFailMenu, panels.LoadNextLevel);
            });
            Button("FailRetryButton", panels.levelFailMenu, panels.ReloadThisLevel);
            Button("FailMenuButton", panels.levelFailMenu, () => panels.ShowLevelMenu("EpisodesPanel"));

            // Children 3 and 4 show the sure gift and the gift on success.
            GameObject success = panels.levelSuccessPanel = Object("LevelSuccessPanel", go, null, false);
            Text("SuccessTitle", success, "Level cleared");
            Image("SuccessRabbit", success);
            Text("SuccessGiftsLabel", success, "Gifts");
            // Each gift box holds its image as child 0 and its amount text as child 1.
            GameObject sureBox = Object("SuccessSureGift", success);
            Image("SuccessSureGiftImage", sureBox);
            Text("SuccessSureGiftAmount", sureBox);
            GameObject giftBox = Object("SuccessGift", success);
            Image("SuccessGiftImage", giftBox);
            Text("SuccessGiftAmount", giftBox);
            Button("NextLevelButton", success, panels.LoadNextLevel);
            Button("ReplayButton", success, panels.ReloadThisLevel);
            Button("SuccessMenuButton", success, () => panels.ShowLevelMenu("EpisodesPanel"));

            panels.offerKeyPanel = Object("OfferKeyPanel", go, null, false);
            panels.offerKeyPanel.With<OfferKeyPanel>(o =>
            {
                o.dialogText = Text("OfferKeyText", panels.offerKeyPanel);
                // Both offer buttons call methods of the OfferKeyPanel component made on this
                // panel.
                o.WatchAdButton = Button("WatchAdForKeyButton", panels.offerKeyPanel, o.ShowRewardVideoAd);
                o.BuyByDiamondButton = Button("BuyKeyButton", panels.offerKeyPanel, o.BuyByDiamonds);
            });
            Button("CloseOfferKeyButton", panels.offerKeyPanel, panels.RemoveOfferKeyPanel);

            panels.levelOfferPanel = Object("LevelOfferPanel", go, null, false);
            Button offerAd = Button("OfferAdButton", panels.levelOfferPanel);
            // The listener is added only once the OfferAdButton component exists, and its parent
            // panel is the whole level canvas, not the offer panel.
            offerAd.onClick.AddListener(offerAd.gameObject.With<OfferAdButton>(o => o.parentPanel = go).ShowRewardedVideo);
            Button("CloseLevelOfferButton", panels.levelOfferPanel, panels.RemoveLevelOfferPanel);

            panels.giftPresentingPanel = Object("GiftPresentingPanel", go, null, false);
            panels.giftPresentingPanel.With<GiftPresentingPanel>(g => g.giftImage = Image("PresentedGiftImage", panels.giftPresentingPanel).gameObject);

            panels.tutorialPanel = Object("TutorialPanel", go, null, false);
            TutorialPanel tutorial = panels.tutorialPanel.With<TutorialPanel>(t =>
            {
                t.mainPanel = main;
                t.instruction = Text("TutorialText", panels.tutorialPanel);
                // Two animations and two instructions, in the same order: rooms first, then gates.
                t.animations = new List<GameObject> { Object("TutorialAnimationRooms", panels.tutorialPanel), Object("TutorialAnimationGates", panels.tutorialPanel) };
                t.instructions = new List<string> { "Tap a room next to yours to walk there through an open gate.", "Tap a gate of your room to open or close every gate of its colour; it costs a key." };
            });
            Button("TutorialOkButton", panels.tutorialPanel, tutorial.OkClicked);

            panels.loadingPanel = Object("LoadingPanel", go, null, false);
            // The LevelLoader on the canvas shows the same loading panel as the panel script.
            go.GetComponent<LevelLoader>().loadingPanel = panels.loadingPanel;

            ui.magicEscape = Prefab(Object("MagicEscape", null, "MagicEscape"));
            // A half-second particle effect; Instantiate copies it from the prefab.
            ui.magicEscape.With<ParticleSystem>(p => p.duration = 0.5f);
            ui.magicEscape.With<MagicEscape>();
            ui.powerProtectorX = Prefab(Object("PowerProtectorX", null, "PowerProtectorX"));
            ui.powerProtectorX.Box(1.5f);
            ui.powerProtectorX.With<PowerProtectorScript>(p =>
            {
                p.power = 1;
                p.ring = Particles("Ring", ui.powerProtectorX);
                p.smoke = Particles("Smoke", ui.powerProtectorX);
                p.trails = Particles("Trails", ui.powerProtectorX);
                p.spark = Particles("Spark", ui.powerProtectorX);
            });
            // Engine.MakeAsset is also called on this prefab once its four particle children
            // exist.
            Engine.MakeAsset(ui.powerProtectorX);
            // The explosion is built as an object first and turned into a prefab inside the
            // landmine's callback, so the landmine prefab refers to it.
            GameObject explosion = Object("LandmineExplosion");
            Particles("Blast", explosion);
            ui.landmine = Prefab(Object("Landmine", null, "Landmine"));
            ui.landmine.Box(0.5f);
            ui.landmine.With<LandMineScript>(l => l.landMineExplosion = Prefab(explosion));
            ui.magicPotion = Prefab(Object("MagicPotion", null, "MagicPotion"));
            ui.magicPotion.Box(1.5f);
            ui.magicPotion.With<MagicPotion>();
        }

        /// <summary>
        /// A power-up slot: child 0 is the button, child 1 holds the count text.
        /// </summary>
        static GameObject Slot(string name, GameObject parent, UnityEngine.Events.UnityAction onClick)
        {
            // The slot is named from the power-up, as in KeysSlot with KeysButton and KeysCount.
            GameObject slot = Object(name + "Slot", parent);
            Button(name + "Button", slot, onClick);
            GameObject count = Object(name + "Count", slot);
            // The count text starts at "0".
            Text(name + "CountText", count, "0");
            return slot;
        }
    }
}

/*
 * Plays the first level through typed tap, click, drag and wait commands, checking rooms, gates,
 * keys, camera, goblins, power-ups, panels and saved clearances after each step. Enter takes a
 * fresh game from the menu into the level past both tutorial pages, and Walk turns a grid cell
 * into a tap. The short properties read live state by tag or object name, so each read sees that
 * moment. In the example map, rooms sit 4 units apart and are named R by column then row, from R00
 * to R22. The last four tests build small levels through PlayLevel to isolate single goblin and
 * gate rules.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>
/// The game-play jobs, played in the example's level (see its map in example/Level.cs) by taps
/// and clicks, and the rules they rest on.
/// </summary>
public class LevelTests
{
    static void Enter()
    {
        Start();
        // The two OK clicks clear both tutorial pages, and the 2 s wait lets the level settle
        // before the first tap.
        Do("click PlayButton", "click E0101L01Button", "click TutorialOkButton", "click TutorialOkButton", "wait 2");
    }

    /// <summary>
    /// A tap off the room's centre, then time for the walk, the camera and the goblins' turn.
    /// </summary>
    static void Walk(int column, int row) => Do("tap " + (column * 4 + 1) + " " + (row * 4 + 1), "wait 4");

    static string PlayerRoom => Tagged<PlayerScript>("Player").Room.name;
    static string GoblinRoom => Get<DragonScript>("Goblin").Room.name;
    /// <summary>
    /// A fresh level starts with one key, as the gate tests show.
    /// </summary>
    static int Keys => Tagged<LevelSpecificDataScript>("LevelSpecificData").keysAvailable;
    static bool Open(string gate) => Get<GateScript>(gate).isOpen;
    static GamePlayManager Manager => Tagged<GamePlayManager>("GamePlayManager");

    static LevelClearance Clearance(string level)
    {
        // The clearance table is indexed by scene name, and its result is cast because it does not
        // come out as LevelClearance directly.
        return (LevelClearance)Tagged<LevelClearanceDataManager>("LevelClearanceDataManager").GetLevelClearanceData().levelClearances[level];
    }

    [Fact]
    public void Take_a_turn()
    {
        Enter();
        // Tap (5, 1) lies in R10, column 1 of row 0. While the walk runs, input is locked and the
        // walking flag is set.
        Do("tap 5 1");
        Assert.False(Manager.IsInputEnable());
        Assert.True(Get<Animator>("Player").GetBool("playerWalking"));
        Do("wait 4");
        Assert.Equal("R10", PlayerRoom);
        // After the turn the camera centres on R10 at (4, 0), the goblin has made its move into
        // R20, and input is unlocked again.
        Assert.Equal(new Vector2(4, 0), (Vector2)UnityEngine.Camera.main.transform.position);
        Assert.Equal("R20", GoblinRoom);
        Assert.True(Manager.IsInputEnable());

        Walk(1, 1);
        Assert.Equal("R11", PlayerRoom);
        Assert.Equal("R21", GoblinRoom);
        // R21 is column 2, row 1, so the goblin stands at (8, 4).
        Assert.Equal(new Vector2(8, 4), (Vector2)Find("Goblin").transform.position);

        // R22 is diagonal to R11, so the tap is refused: the player stays put and input is never
        // locked.
        Walk(2, 2);
        Assert.Equal("R11", PlayerRoom);
        Assert.True(Manager.IsInputEnable());
        NoErrors();
    }

    [Fact]
    public void Gates_and_keys()
    {
        Enter();
        Walk(1, 0);
        // Entering R10 picks up its key: the Key object is gone and the count rises from one to
        // two.
        Assert.Null(Find("Key"));
        Assert.Equal(2, Keys);

        // The first tap on this gate spends a key without opening it, while GateR02R12 and
        // GateR00R10 read open. The second tap spends the last key and opens it.
        Do("tap GateR10R11");
        Assert.Equal(1, Keys);
        Assert.False(Open("GateR10R11") || Open("GateR01R02"));
        Assert.True(Open("GateR02R12"));
        Assert.True(Open("GateR00R10"));

        Do("tap GateR10R11");
        Assert.Equal(0, Keys);
        Assert.True(Open("GateR10R11"));
        Assert.False(Open("GateR12R22"));
        Walk(1, 1);
        // Only after the player steps into R11 does GateR12R22 read open.
        Assert.True(Open("GateR12R22"));
        NoErrors();
    }

    [Fact]
    public void A_gate_tap_needs_a_gate_of_the_players_room_and_a_key()
    {
        Enter();
        // The player is still in R00, so tapping a gate between other rooms does nothing and the
        // one key is kept.
        Do("tap GateR10R20");
        Assert.False(Open("GateR10R20"));
        Assert.Equal(1, Keys);

        // From R00 the first tap spends the key and leaves the gate shut. A tap with no keys
        // changes neither the count nor the gate.
        Do("tap GateR00R10");
        Assert.Equal(0, Keys);
        Assert.False(Open("GateR00R10") || Open("GateR00R01"));
        Do("tap GateR00R10");
        Assert.Equal(0, Keys);
        Assert.False(Open("GateR00R10"));
    }

    [Fact]
    public void Camera()
    {
        Enter();
        Assert.Equal(Vector2.zero, (Vector2)UnityEngine.Camera.main.transform.position);
        // A leftward drag of 640 pixels pans the camera right by 0.5 to 2.5 units. It moves only
        // the view, so the player stays in R00 and input stays on.
        Do("drag -640 0", "wait 1");
        Assert.InRange(UnityEngine.Camera.main.transform.position.x, 0.5f, 2.5f);
        Assert.Equal("R00", PlayerRoom);
        Assert.True(Manager.IsInputEnable());
        Do("drag -30000 0", "wait 2");
        // Very large drags stop at the map's edges: x = 8 for column 2 and x = 0 for column 0.
        Assert.Equal(8, UnityEngine.Camera.main.transform.position.x);
        Do("drag 30000 0", "wait 2");
        Assert.Equal(0, UnityEngine.Camera.main.transform.position.x);

        Do("click ZoomButton", "click ZoomButton", "click ZoomButton");
        // Three zoom clicks raise the orthographic size to 8, and a fourth wraps it back to 5.
        Assert.Equal(8, UnityEngine.Camera.main.orthographicSize);
        Do("click ZoomButton");
        Assert.Equal(5, UnityEngine.Camera.main.orthographicSize);

        Walk(1, 0);
        Do("drag 0 -360", "wait 1", "click FocusButton", "wait 1");
        // After the downward drag moves the view, FocusButton brings it back to the player's room
        // R10 at (4, 0).
        Assert.Equal(new Vector2(4, 0), (Vector2)UnityEngine.Camera.main.transform.position);
        NoErrors();
    }

    [Fact]
    public void Lose()
    {
        Enter();
        Walk(1, 0);
        // Opening the gate into the goblin's room R20 and tapping the goblin starts a fight the
        // player loses. The goblin's attack and the player's death both play within a second.
        Do("tap GateR10R20", "tap Goblin", "wait 1");
        Assert.True(Get<Animator>("Goblin").GetBool("goblinAttacking"));
        Assert.True(Get<Animator>("Player").GetBool("playerDeath"));
        Do("wait 3");
        Assert.Null(GameObject.FindWithTag("Player"));
        // Three seconds later the player object is gone and the fail panel replaces the main one.
        // The level is marked attempted, and the next level stays locked.
        Assert.True(Active("LevelFailPanel"));
        Assert.False(Active("MainPanel"));
        Assert.True(Get<AudioSource>("FailMusic").isPlaying);
        Assert.True(Clearance(Scenes.FirstLevel).attempted);
        Assert.False(Get<Button>("FailNextButton").enabled);
        Assert.True(Active("FailNextLock"));
        NoErrors();
    }

    static void WalkToTarget()
    {
        // R10, R11, R12, then R22, the room whose entry clears the level.
        Walk(1, 0);
        Walk(1, 1);
        Walk(1, 2);
        Walk(2, 2);
    }

    /// <summary>
    /// The first clear pays both gifts; a repeat pays half the sure gift and no gift on success.
    /// </summary>
    [Fact]
    public void Win()
    {
        Enter();
        WalkToTarget();
        Assert.True(Active("LevelSuccessPanel"));
        // First clear: the sure gift shows 10 and the extra gift 5, paid as 10 coins and 5
        // diamonds.
        Assert.Equal("10 X ", Get<Text>("SuccessSureGiftAmount").text);
        Assert.Equal("5 X ", Get<Text>("SuccessGiftAmount").text);
        Assert.Equal(10, Asset("Coins"));
        Assert.Equal(5, Asset("Diamonds"));
        Assert.True(Clearance(Scenes.FirstLevel).success);
        Assert.False(Clearance(Scenes.SecondLevel).attempted);
        Assert.True(Get<AudioSource>("SuccessMusic").isPlaying);

        Do("click ReplayButton", "click TutorialOkButton", "click TutorialOkButton", "wait 2");
        WalkToTarget();
        // 10 + 5 gives the 15 coins checked below. Diamonds stay at 5 because the extra gift is
        // hidden.
        Assert.Equal("5 X ", Get<Text>("SuccessSureGiftAmount").text);
        Assert.False(Active("SuccessGift"));
        Assert.Equal(15, Asset("Coins"));
        Assert.Equal(5, Asset("Diamonds"));

        Do("click NextLevelButton");
        Assert.Equal(Scenes.SecondLevel, Engine.activeScene);
        NoErrors();
    }

    [Fact]
    public void Success_waits_three_seconds()
    {
        Enter();
        Walk(1, 0);
        Walk(1, 1);
        Walk(1, 2);
        // Tap (9, 9) is R22, from 2 * 4 + 1 on both axes. Three seconds in, the success panel is
        // still hidden, and it appears within 1.5 s more.
        Do("tap 9 9", "wait 3");
        Assert.False(Active("LevelSuccessPanel"));
        Do("wait 1.5");
        Assert.True(Active("LevelSuccessPanel"));
    }

    static void Give(string asset, int amount) => Tagged<PlayingDataManager>("PlayingDataManager").AddAsset(asset, amount);

    [Fact]
    public void Power_ups()
    {
        Enter();
        foreach (string asset in new[] { "MagicEscape", "PowerProtectorX", "Landmine", "MagicPotion" })
        {
            Give(asset, 1);
        }

        // Magic Escape lets the player reach R11, diagonal to R00, which a plain tap refuses, and
        // it spends the only charge.
        Do("click MagicEscapeButton", "tap 5 5", "wait 3");
        Assert.Equal("R11", PlayerRoom);
        Assert.Equal(0, Asset("MagicEscape"));

        // Passing hands the turn to the goblin at once: input locks, and after its move the goblin
        // is in R21.
        Do("click PassButton");
        Assert.False(Manager.IsInputEnable());
        Do("wait 4");
        Assert.True(Manager.IsInputEnable());
        Assert.Equal("R21", GoblinRoom);

        Walk(1, 0);
        Assert.Equal("R20", GoblinRoom);
        // With the shield raised, the player meets the goblin in R20. The shield is spent and
        // gone, the goblin is destroyed, and the player ends in R20 with input back.
        Do("tap GateR10R20", "click PowerProtectorXButton", "tap Goblin", "wait 4");
        Assert.Equal(0, Asset("PowerProtectorX"));
        Assert.Null(Find("Goblin"));
        Assert.Equal("R20", PlayerRoom);
        Assert.Null(GameObject.FindWithTag("PowerProtectorX"));
        Assert.True(Manager.IsInputEnable());

        Do("wait 0.5", "click LandmineButton");
        // Each of the last two power-ups spends its charge and places one tagged object in the
        // level.
        Assert.Equal(0, Asset("Landmine"));
        Assert.NotNull(GameObject.FindWithTag("Landmine"));
        Do("click MagicPotionButton");
        Assert.Equal(0, Asset("MagicPotion"));
        Assert.NotNull(GameObject.FindWithTag("MagicPotion"));
        NoErrors();
    }

    [Fact]
    public void A_power_up_is_not_spent_again_while_one_is_active()
    {
        Enter();
        Give("MagicEscape", 2);
        Do("click MagicEscapeButton");
        Assert.Equal(1, Asset("MagicEscape"));
        // The second request goes straight to LevelUIScript, past the button. With one Magic
        // Escape still active, it spends nothing and adds no second object.
        Find("LevelCanvas").GetComponent<LevelUIScript>().RequestMagicEscape();
        Assert.Equal(1, Asset("MagicEscape"));
        Assert.Single(GameObject.FindGameObjectsWithTag("MagicEscape"));
    }

    [Fact]
    public void A_mine_arms_once_the_player_leaves_and_blows_up_the_next_to_enter()
    {
        Enter();
        Give("Landmine", 1);
        Do("click LandmineButton", "wait 1");
        // The mine laid in R00 stays unarmed while the player stands on it, and leaving for R10
        // arms it.
        Assert.False(GameObject.FindWithTag("Landmine").GetComponent<LandMineScript>().blast);
        Walk(1, 0);
        Assert.True(GameObject.FindWithTag("Landmine").GetComponent<LandMineScript>().blast);
        // Returning to R00 sets the mine off: mine and player are both destroyed and the level
        // fails.
        Walk(0, 0);
        Assert.Null(GameObject.FindWithTag("Landmine"));
        Assert.Null(GameObject.FindWithTag("Player"));
        Assert.True(Active("LevelFailPanel"));
    }

    [Fact]
    public void The_potion_turns_an_enemy_ghost()
    {
        Enter();
        GameObject ghost = Find("Ghost");
        // Touching the goblin first sets the red channel of the ghost's start colour to 1. The
        // ghost is then moved to (0, 8), which is R02.
        ghost.transform.position = Find("Goblin").transform.position;
        Do("wait 0.1");
        Assert.Equal(1, ghost.GetComponent<ParticleSystem>().startColor.r);
        ghost.transform.position = new Vector3(0, 8, 0);
        Give("MagicPotion", 1);
        Do("click MagicPotionButton");
        // With the potion active, the player walks through R01 to R02. The ghost's blue channel
        // goes to 1 and the potion is used up.
        Walk(0, 1);
        Walk(0, 2);
        Assert.Equal("R02", PlayerRoom);
        Assert.Equal(1, ghost.GetComponent<ParticleSystem>().startColor.b);
        Assert.Null(GameObject.FindWithTag("MagicPotion"));
        NoErrors();
    }

    [Fact]
    public void A_ghost_sides_with_whoever_touches_it_first()
    {
        Enter();
        // Even without a potion, the player reaching the ghost in R02 first wins it to the
        // player's side, shown by its blue channel.
        Walk(0, 1);
        Walk(0, 2);
        GameObject ghost = Find("Ghost");
        Assert.Equal(1, ghost.GetComponent<ParticleSystem>().startColor.b);
        // Putting the goblin on the ghost then destroys both, and the player survives.
        Find("Goblin").transform.position = ghost.transform.position;
        Do("wait 0.1");
        Assert.Null(Find("Goblin"));
        Assert.Null(Find("Ghost"));
        Assert.NotNull(GameObject.FindWithTag("Player"));
    }

    [Fact]
    public void Wormhole()
    {
        Enter();
        // The picker is disabled in R00 and becomes enabled once the player stands in R01.
        Assert.False(Get<Button>("WormholePickerButton").enabled);
        Walk(0, 1);
        Assert.True(Get<Button>("WormholePickerButton").enabled);
        Do("click WormholePickerButton", "wait 0.5");
        // During the jump the player's sprite fades below full alpha. After 5 s it stands in R12
        // at (4, 8), column 1 and row 2, fully opaque, with input back.
        Assert.True(Find("Player").GetComponent<SpriteRenderer>().color.a < 1);
        Do("wait 5");
        Assert.Equal("R12", PlayerRoom);
        Assert.Equal(new Vector2(4, 8), (Vector2)Find("Player").transform.position);
        Assert.Equal(1, Find("Player").GetComponent<SpriteRenderer>().color.a);
        Assert.True(Manager.IsInputEnable());
        NoErrors();
    }

    [Fact]
    public void Mystery_room_and_pickups()
    {
        Enter();
        // The mystery room R01 starts black and becomes fully transparent once entered, and the
        // player collects its landmine pickup.
        Assert.Equal(Color.black, Get<SpriteRenderer>("R01").color);
        Walk(0, 1);
        Assert.True(Get<SpriteRenderer>("R01").color.a <= 0);
        Assert.Equal(1, Asset("Landmine"));
        Assert.Null(Find("LandminePickup"));
        NoErrors();
    }

    [Fact]
    public void Level_panels()
    {
        Start();
        Do("click PlayButton", "click E0101L01Button");
        Assert.True(Active("TutorialPanel"));
        Assert.False(Active("MainPanel"));
        // Both tutorial pages must be acknowledged before the main panel shows. The sure gift then
        // reads 10, matching what a first clear pays.
        Assert.Equal("Tap a room next to yours to walk there through an open gate.", Get<Text>("TutorialText").text);
        Do("click TutorialOkButton");
        Assert.True(Active("TutorialAnimationGates"));
        Do("click TutorialOkButton");
        Assert.True(Active("MainPanel"));
        Assert.False(Active("TutorialPanel"));
        Assert.Equal("10 X ", Get<Text>("SureGiftAmount").text);

        Do("click PauseButton");
        Assert.True(Active("PauseMenu"));
        Do("click ResumeButton");
        Assert.False(Active("PauseMenu"));

        Give("Diamonds", 20);
        Do("click KeysButton");
        // The offer holds two keys. Buying one for diamonds takes 20 down to 5, and one more comes
        // by ad, so keys go from one to three and the offer to zero.
        Assert.Equal("2 x", Get<Text>("OfferKeyText").text);
        Do("click BuyKeyButton", "click WatchAdForKeyButton");
        Assert.Equal(3, Keys);
        Assert.Equal(5, Asset("Diamonds"));
        Assert.Equal("0 x", Get<Text>("OfferKeyText").text);
        Do("click CloseOfferKeyButton", "wait 1");
        Assert.False(Active("OfferKeyPanel"));

        Do("click GiftOfferButton", "click OfferAdButton");
        Assert.True(Active("GiftPresentingPanel"));
        // The ad gift gives one or two power-ups in total, and its panel closes after about 3 s.
        // The walk afterwards shows input works again.
        Assert.InRange(new[] { "PowerProtectorX", "Landmine", "MagicEscape", "MagicPotion" }.Sum(Asset), 1, 2);
        Assert.False(Active("LevelOfferPanel"));
        Do("wait 3.1");
        Assert.False(Active("GiftPresentingPanel"));
        Walk(1, 0);
        Assert.Equal("R10", PlayerRoom);
        NoErrors();
    }

    [Fact]
    public void UI_helpers()
    {
        Start();
        Assert.Equal(39, Get<Text>("Title").fontSize);
        // A 300-pixel left swipe slides both panels. A 100-pixel right swipe is too short to undo
        // it, and a 300-pixel one slides the second panel back.
        Do("click AboutButton", "drag SlideArea -300 0");
        Assert.True(Get<Animator>("SlideOne").GetBool("slideLeft") && Get<Animator>("SlideTwo").GetBool("slideLeft"));
        Do("drag SlideArea 100 0");
        Assert.True(Get<Animator>("SlideOne").GetBool("slideLeft"));
        Do("drag SlideArea 300 0");
        Assert.False(Get<Animator>("SlideTwo").GetBool("slideLeft"));

        Do("click InfoButton");
        Assert.True(Active("InfoDialog"));
        Assert.Equal("Reach the target room before a goblin reaches you.", Get<Text>("InfoText").text);
        Do("click InfoCloseButton");
        Assert.False(Active("InfoDialog"));
        NoErrors();
    }

    [Fact]
    public void A_goblin_skips_a_full_room()
    {
        // P | B - C, the wall between P and B closed: both goblins keep to B and C.
        PlayLevel(() =>
        {
            GameObject p = Level.Room("P", 0, 0), b = Level.Room("B", 4, 0), c = Level.Room("C", 8, 0);
            Level.Gate(p, b, "RedGate", false);
            Level.Gate(b, c, "BlueGate", true);
            Level.Player(p);
            Level.Goblin("InB", b);
            Level.Goblin("InC", c);
        });
        // B with one goblin counts as full here. C's first move choice is B, but B is taken and
        // P's red gate is closed, so neither goblin can move.
        Assert.Equal("B", ((GameObject)new DragonAI().getRoomsToMove(Find("C"))[0]).name);

        Do("click PassButton", "wait 4");

        Assert.Equal("B", Get<DragonScript>("InB").Room.name);
        Assert.Equal("C", Get<DragonScript>("InC").Room.name);
        Assert.True(Manager.IsInputEnable());
        NoErrors();
    }

    /// <summary>
    /// A - P - B: both goblins walk into the shield of power 2; the player pauses and resumes the
    /// game while they die, so they walk on into the player.
    /// </summary>
    [Fact]
    public void A_shield_counts_every_goblin_it_kills_and_a_dying_goblin_does_not_attack()
    {
        PlayLevel(() =>
        {
            GameObject a = Level.Room("A", 0, 0), p = Level.Room("P", 4, 0, 2), b = Level.Room("B", 8, 0);
            Level.Gate(a, p, "BlueGate", true);
            Level.Gate(p, b, "BlueGate", true);
            Level.Player(p);
            Level.Goblin("InA", a);
            Level.Goblin("InB", b);
        });
        // The shield's power is raised to 2 on the level canvas's shield object before it is
        // spent, so it can take both goblins. P has room for two.
        Find("LevelCanvas").GetComponent<LevelUIScript>().powerProtectorX.GetComponent<PowerProtectorScript>().power = 2;
        Give("PowerProtectorX", 1);

        Do("click PowerProtectorXButton", "click PassButton", "wait 1");
        Assert.True(Get<Animator>("InA").GetBool("killGoblin") && Get<Animator>("InB").GetBool("killGoblin"));
        // Pausing and resuming while the kill animations run must not let the dying goblins
        // attack. Afterwards the player survives, and both goblins and the shield are gone.
        Do("click PauseButton", "click ResumeButton", "wait 3");

        Assert.NotNull(GameObject.FindWithTag("Player"));
        Assert.Null(Find("InA"));
        Assert.Null(Find("InB"));
        Assert.Null(GameObject.FindWithTag("PowerProtectorX"));
        NoErrors();
    }

    [Fact]
    public void A_room_counts_goblins_on_their_way_in()
    {
        // P | B - C, D above B; B holds two. InB stays and only one of InC, InD may join it.
        PlayLevel(() =>
        {
            GameObject p = Level.Room("P", 0, 0), b = Level.Room("B", 4, 0, 2), c = Level.Room("C", 8, 0), d = Level.Room("D", 4, 4);
            Level.Gate(p, b, "RedGate", false);
            Level.Gate(b, c, "BlueGate", true);
            Level.Gate(b, d, "GreenGate", true);
            Level.Player(p);
            Level.Goblin("InB", b);
            Level.Goblin("InC", c);
            Level.Goblin("InD", d);
        });

        Do("click PassButton", "wait 4");

        // Exactly two of the three end in B, so B's capacity of two holds even when two goblins
        // move toward it in the same turn.
        Assert.Equal(2, new[] { "InB", "InC", "InD" }.Count(g => Get<DragonScript>(g).Room.name == "B"));
        Assert.True(Manager.IsInputEnable());
        NoErrors();
    }

    [Fact]
    public void A_walk_bends_through_a_gate_whose_angle_reads_back_inexact()
    {
        PlayLevel(() =>
        {
            GameObject p = Level.Room("P", 0, 0), b = Level.Room("B", 4, 0);
            GameObject gate = Level.Gate(p, b, "BlueGate", true);
            // The gate sits at (2, 1) rather than on the rooms' row and is rotated just under 90
            // degrees, so the walk must pass through y = 1.
            gate.transform.position = new Vector3(2, 1, 0);
            gate.transform.rotation = Quaternion.Euler(0, 0, 89.99999f);
            Level.Player(p);
        });

        Do("tap 5 1", "wait 0.5");
        // Half a second in, the player is at the gate's height, and it reaches B within 2.5 s.
        Assert.Equal(1, Find("Player").transform.position.y);
        Do("wait 2");
        Assert.Equal("B", PlayerRoom);
        NoErrors();
    }
}

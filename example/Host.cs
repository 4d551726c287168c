/*
 * Drives the game from text commands. Start prepares the save folder, registers the scenes, loads
 * Launch and runs its first frames. Do then splits a command line into words and turns it into one
 * of several inputs: a button click, a press of Fire1 at a point, a drag, a slider value, the
 * Escape key or a run of seconds. Each input command then steps frames through Step, Tap or Pan,
 * so its effects have run before the next line. Show reads the scene back as text: open panels,
 * visible texts, the player, goblins, keys, gates, assets and playing music.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: starts at Launch, steps frames at a fixed time step and turns typed commands
/// into a player's input.
/// </summary>
public static class Host
{
    /// <summary>
    /// Sets up the game once, before any call to Do; Engine.Reset runs before anything is
    /// registered or loaded.
    /// </summary>
    public static void Start(string saveFolder)
    {
        // CreateDirectory does nothing when the folder already exists, so restarting with the same
        // folder keeps earlier saves.
        Directory.CreateDirectory(saveFolder);
        // GetFullPath resolves a relative folder such as the default "saves" against the current
        // directory, so the saves land in one absolute place.
        Application.persistentDataPath = System.IO.Path.GetFullPath(saveFolder);
        Engine.Reset();
        // Scenes.Register maps names such as "Launch" to the code that builds them, so it runs
        // before LoadScene asks for "Launch" by name.
        Scenes.Register();
        Engine.LoadScene("Launch");
        // Launch's frame, which loads the start menu, and the start menu's first frame.
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>
    /// Printed by Program when it starts, and returned by Do for any line it does not recognise.
    /// </summary>
    public const string Help = "commands: click <object> | tap <object> | tap <x> <y> | drag <dx> <dy> | drag <object> <dx> <dy> | "
        + "set <slider> <value> | key escape | wait <seconds> | show";

    /// <summary>
    /// Runs one command; returns what it has to say besides the game's own log.
    /// </summary>
    public static string Do(string line)
    {
        // Runs of spaces give no empty words, so "tap  2   3" splits into the three words "tap",
        // "2" and "3".
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line or one starting with # is a comment; nothing runs and no frame is stepped.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return "";
        }
        // Parses with the invariant culture, so "1.5" reads the same on every machine; a word that
        // is not a number throws from float.Parse.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        // Each case is also chosen by the word count, so a known verb with the wrong number of
        // words falls through to default and gets the help text.
        switch (words[0])
        {
            case "click" when words.Length == 2:
                GameObject button = Engine.Find(words[1]);
                if (button == null)
                {
                    return "no object " + words[1] + "\n";
                }
                // Step runs even when the click did not go through, so frames advance the same way
                // either way.
                bool clicked = Engine.Click(button);
                Step();
                return clicked ? "" : words[1] + " is not an enabled, active button\n";
            case "tap" when words.Length == 2:
                GameObject target = Engine.Find(words[1]);
                if (target == null)
                {
                    return "no object " + words[1] + "\n";
                }
                // The object's position converts to a Vector2, dropping z, and Tap treats it as a
                // world point.
                Tap(target.transform.position);
                return "";
            case "tap" when words.Length == 3:
                Tap(new Vector2(Number(1), Number(2)));
                return "";
            case "drag" when words.Length == 3:
                // Without an object, the drag is a plain Fire1 drag from the screen centre through
                // Pan.
                Pan(Number(1), Number(2));
                return "";
            case "drag" when words.Length == 4:
                GameObject area = Engine.Find(words[1]);
                // Only an object carrying an EventTrigger counts as a drag area, such as SlideArea
                // on the about panel.
                if (area == null || area.GetComponent<EventTrigger>() == null)
                {
                    return "no drag area " + words[1] + "\n";
                }
                // The drag starts at the screen centre; for "drag SlideArea -200 0" it ends 200
                // pixels left of it.
                Vector2 from = new Vector2(Screen.width / 2f, Screen.height / 2f);
                Engine.Drag(area, from, from + new Vector2(Number(2), Number(3)));
                Step();
                return "";
            case "set" when words.Length == 3:
                // The ?. makes a missing object and an object without a Slider give the same "no
                // slider" answer.
                Slider slider = Engine.Find(words[1])?.GetComponent<Slider>();
                if (slider == null)
                {
                    return "no slider " + words[1] + "\n";
                }
                slider.value = Number(2);
                Step();
                return "";
            case "key" when words.Length == 2 && words[1] == "escape":
                // Escape is the only key this command accepts; any other key name falls through to
                // the help text.
                Input.ReleaseKey(KeyCode.Escape);
                Step();
                return "";
            case "wait" when words.Length == 2:
                // Runs for the given seconds of game time; unlike the other inputs, no Step
                // follows.
                Engine.RunSeconds(Number(1));
                return "";
            // Accepts any word count, so extra words after "show" are ignored.
            case "show":
                return Show();
            default:
                return Help + "\n";
        }
    }

    /// <summary>
    /// Two frames, so what the input opened has run its Start; when they loaded a scene, the new
    /// scene's first frame too.
    /// </summary>
    public static void Step()
    {
        // The load counter before the two frames; if a click loaded EpisodesPanel it goes from n
        // to n + 1 and one more frame runs for the new scene.
        int loads = Engine.scenesLoaded;
        Engine.Frame();
        Engine.Frame();
        if (Engine.scenesLoaded != loads)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// A tap on a world point: Fire1 held for a frame at that point, then released.
    /// </summary>
    public static void Tap(Vector2 world)
    {
        // Converts the world point through Camera.main; in a level that is the camera Level.Core
        // tags "MainCamera".
        Input.mousePosition = Camera.main.WorldToScreenPoint(world);
        Input.Press("Fire1");
        // Fire1 is held for this one frame; with Step after the release a tap takes three frames,
        // or four if it loaded a scene.
        Engine.Frame();
        Input.Release("Fire1");
        Step();
    }

    /// <summary>
    /// A drag across the screen by dx, dy pixels, from its centre, in five moves.
    /// </summary>
    public static void Pan(float dx, float dy)
    {
        // Moves are measured in screen pixels from the centre, not in world units.
        Vector2 from = new Vector2(Screen.width / 2f, Screen.height / 2f);
        Input.Press("Fire1");
        // Six positions, i from 0 to 5: for dx 100 the offsets are 0, 20, 40, 60, 80 and 100, one
        // frame each with Fire1 held.
        for (int i = 0; i <= 5; i++)
        {
            Input.mousePosition = from + new Vector2(dx * i / 5, dy * i / 5);
            Engine.Frame();
        }
        Input.Release("Fire1");
        Step();
    }

    public static string Show()
    {
        StringBuilder s = new StringBuilder();
        // One snapshot of the active objects serves the open, text and music lines.
        GameObject[] live = Engine.Live().Where(g => g.activeInHierarchy).ToArray();
        s.AppendLine("scene: " + Engine.activeScene);
        // Open means an active object whose name ends in Panel, Menu or Dialog, such as MainPanel,
        // PauseMenu or InfoDialog.
        s.AppendLine("open: " + string.Join(", ", live.Where(g => g.name.EndsWith("Panel") || g.name.EndsWith("Menu") || g.name.EndsWith("Dialog")).Select(g => g.name)));
        // Empty texts are left out and the others are trimmed, so each shows on one indented line.
        foreach (Text text in live.Select(g => g.GetComponent<Text>()).Where(t => t != null && t.text != ""))
        {
            s.AppendLine("  " + text.name + ": " + text.text.Trim());
        }
        GameObject player = GameObject.FindWithTag("Player");
        if (player != null)
        {
            // A player with no Room prints an empty room name; the cast drops z from the position.
            s.AppendLine("player: " + player.GetComponent<PlayerScript>().Room?.name + " at " + (Vector2)player.transform.position);
        }
        // Goblins carry the "Dragon" tag, as Level.Goblin sets it.
        foreach (GameObject goblin in GameObject.FindGameObjectsWithTag("Dragon"))
        {
            s.AppendLine("goblin: " + goblin.name + " in " + goblin.GetComponent<DragonScript>().Room?.name);
        }
        // Keys and gates show only where a LevelSpecificData object exists, which Level.Core makes
        // for level scenes.
        GameObject level = GameObject.FindWithTag("LevelSpecificData");
        if (level != null)
        {
            s.AppendLine("keys: " + level.GetComponent<LevelSpecificDataScript>().keysAvailable);
            string gates = string.Join(", ", GameObject.FindGameObjectsWithTag("Gate").Select(g => g.name + (g.GetComponent<GateScript>().isOpen ? " open" : " closed")));
            s.AppendLine("gates: " + gates);
        }
        GameObject data = GameObject.FindWithTag("PlayingDataManager");
        if (data != null)
        {
            var assets = data.GetComponent<PlayingDataManager>().playingData.gameAssets.Select(a => a.asset + " " + a.amount);
            s.AppendLine("assets: " + string.Join(", ", assets));
        }
        // Music is each active child of the object tagged "BackgroundMusic" whose AudioSource is
        // playing.
        var music = live.Where(g => g.transform.parent != null && g.transform.parent.gameObject.tag == "BackgroundMusic" && g.GetComponent<AudioSource>().isPlaying);
        s.AppendLine("music: " + string.Join(", ", music.Select(g => g.name)));
        return s.ToString();
    }
}

// The start: does the engine's part. It builds the scenes in code, runs typed commands and prints what a player sees.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.Object;

// Without a quit request the loop ends only when input runs out, because ReadLine then gives null.
// Each typed line is followed by the status that Run returns.
Game.NewGame();
System.Console.WriteLine(Game.Status());
for (string line; !Application.quitRequested && (line = System.Console.ReadLine()) != null;) System.Console.WriteLine(Game.Run(line));

public static class Game
{
    // Commands that call a Menu or Player method.
    static readonly Dictionary<string, string> calls = new()
    {
        ["start"] = "StartGame", ["sound"] = "SoundOnOff", ["music"] = "MusicOnOff", ["quit"] = "Quit",
        ["rightdown"] = "isClickButtonRightDown", ["rightup"] = "isClickButtonRightUp", ["leftdown"] = "isClickButtonLeftDown",
        ["leftup"] = "isClickButtonLeftUp", ["jumpbutton"] = "JumpButtonDown", ["moveright"] = "MoveRight", ["hit"] = "Hit", ["kill"] = "KillEnemySound"
    };

    // Private [SerializeField] fields, as the editor sets them.
    static FieldInfo Field(object target, string name) => target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
    /// <summary>
    /// Get and Set reach a private field by its exact name. A misspelt name leaves Field with null,
    /// and the call then fails.
    /// </summary>
    static T Get<T>(object target, string name) => (T)Field(target, name).GetValue(target);
    static void Set(object target, string name, object value) => Field(target, name).SetValue(target, value);

    static GameObject Box(string name, float x, float y, float size, bool trigger = false)
    {
        // Each box's tag is its own name, so "Key" is both the name and the tag. The collider is a
        // square with sides of length size.
        var box = new GameObject(name) { tag = name, transform = { position = new Vector3(x, y) } }.AddComponent<BoxCollider2D>();
        (box.size, box.isTrigger) = (new Vector2(size, size), trigger);
        return box.gameObject;
    }

    static Button NewButton() { var b = new GameObject().AddComponent<Button>(); b.image = b.gameObject.AddComponent<Image>(); return b; }

    static void MainScene()
    {
        var menu = new GameObject().AddComponent<Menu>();
        // Each sprite is named after the field that holds it, so Status can report which one a
        // button shows.
        foreach (var s in new[] { "musicOnSprite", "musicOffSprite", "soundOnSprite", "soundOffSprite" }) Set(menu, s, new Sprite { name = s });
        Set(menu, "soundButton", NewButton());
        Set(menu, "musicButton", NewButton());
        Set(menu, "winnerCanvasObject", new GameObject());
        Set(menu, "winnerGameObject", new GameObject());
        Set(new GameObject().AddComponent<AudioSource>().gameObject.AddComponent<MyBackgroundMusic>(), "audioClipMusic", new AudioClip { name = "music" });
    }

    // Ground; the player at x 0 on it; a heart, in Level2 the princess, and the key to the right.
    static void Level(bool princess)
    {
        // The ground is 100 wide and centred at y -50, so its top is at y 0. The player's unit
        // box, centred at y 0.5, rests exactly on it. NameToLayer gives 1 here because NewGame
        // lists Forground second.
        Box("Forground", 0, -50, 100).layer = LayerMask.NameToLayer("Forground");
        var body = Box("Player", 0, 0.5f, 1);
        body.AddComponent<Rigidbody2D>(); body.AddComponent<Animator>(); body.AddComponent<SpriteRenderer>();
        var player = body.AddComponent<Player>();
        Set(player, "speed", 5f);
        Set(player, "jumpForce", 5f);
        Set(player, "keyParticleSystem", new GameObject("KeyParticles"));
        foreach (var c in new[] { "hitClip", "coinClip", "keyClip", "killEnemyClip" }) Set(player, c, new AudioClip { name = c });
        new GameObject().AddComponent<AudioSource>().gameObject.AddComponent<GameSession>();
        Box("Heart", 2, 0.5f, 0.5f, true);
        // The princess gets her own AudioSource whose clip is named "princess", so playing it
        // prints "plays princess".
        if (princess) Box("Princess", 4, 0.5f, 1).AddComponent<Princess>().gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "princess" };
        // With the princess at x 4, the key moves out to x 6 so that it sits beyond her.
        Box("Key", princess ? 6 : 4, 0.5f, 0.5f, true);
    }

    // A fresh game: settings cleared, every object gone, Main loaded.
    public static void NewGame()
    {
        // A name's position in this list is its layer number, so Forground is layer 1 and
        // GetMask("Forground") is 1 << 1 = 2.
        LayerMask.layers = new() { "Default", "Forground" };
        // A scene's place in this list is its build index: Main 0, Level1 1, Level2 2.
        // LoadScene(int) and GameSession's restart of the active build index go by these numbers.
        SceneManager.buildSettings = new() { ("Main", MainScene), ("Level1", () => Level(false)), ("Level2", () => Level(true)) };
        // Clearing also drops objects kept with DontDestroyOnLoad, which a scene load would keep,
        // so music from a previous game does not carry over.
        Engine.objects.Clear();
        PlayerPrefs.DeleteAll();
        Application.quitRequested = false;
        // LoadScene only records the scene as pending. The Frame that follows builds Main at its
        // end and runs Awake and Start on it, so Status can read the menu right after NewGame.
        SceneManager.LoadScene("Main");
        Engine.Frame();
    }

    public static string Status()
    {
        // The comparison with true makes a missing music object read as paused.
        var music = FindObjectOfType<MyBackgroundMusic>()?.GetComponent<AudioSource>().isPlaying == true ? "music playing" : "music paused";
        var (scene, menu, player) = (SceneManager.GetActiveScene().name + ": ", FindObjectOfType<Menu>(), FindObjectOfType<Player>());
        // Only Main's build adds a Menu, so its presence chooses the menu report. Otherwise the
        // level's player is described.
        if (menu != null)
            return scene + $"winner screen {(Get<GameObject>(menu, "winnerCanvasObject").activeSelf ? "shown" : "hidden")}, sound button "
                + $"{Get<Button>(menu, "soundButton").image.sprite.name}, music button {Get<Button>(menu, "musicButton").image.sprite.name}, {music}";
        var (p, v) = (player.transform, player.GetComponent<Rigidbody2D>().velocity);
        // The facing comes from the sign of localScale.x. The animator part lists only the bools
        // that are true, in the order Run, Jump, Idle.
        return scene + $"player at ({p.position.x:0.00}, {p.position.y:0.00}) facing {(p.localScale.x < 0 ? "left" : "right")}, velocity ({v.x:0.00}, {v.y:0.00}), "
            + $"{(player.GetComponent<SpriteRenderer>().enabled ? "visible" : "hidden")}, animator [{string.Join(" ", new[] { "Run", "Jump", "Idle" }.Where(player.GetComponent<Animator>().GetBool))}], "
            + $"life {Get<float>(FindObjectOfType<GameSession>(), "life")}, {music}";
    }

    // A script's method then a frame, or keys held N frames.
    public static string Run(string line)
    {
        // Appending "" guarantees that words[1] exists. For example, "right 40" becomes right, 40,
        // "" with n = 40. "start" becomes start, "", where the parse fails and n = 1. A blank line
        // makes words[0] "", which ends as an unknown command.
        var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
        int n = int.TryParse(words[1], out var count) ? count : 1;
        if (calls.TryGetValue(words[0], out var name))
        {
            // Menu is looked up first, so in Main a command goes to the menu and in a level it
            // goes to the player.
            var script = (object)FindObjectOfType<Menu>() ?? FindObjectOfType<Player>();
            // GetMethod finds only public methods. If the current script has no method of that
            // name, for example "hit" in Main, the answer is the "nothing here answers" message.
            var method = script?.GetType().GetMethod(name);
            if (method == null) return "nothing here answers " + words[0];
            // Only "hit" passes an argument, its count as a float, so "hit 30" calls Hit(30f).
            method.Invoke(script, words[0] == "hit" ? new object[] { (float)n } : null);
            // After a script call exactly one frame runs, whatever count was typed.
            n = 1;
        }
        else if (!new[] { "right", "left", "jump", "wait" }.Contains(words[0])) return "unknown command: " + words[0];
        for (int i = 0; i < n; i++)
        {
            // The axes are rewritten every frame. "right 40" holds Horizontal at 1 for 40 frames,
            // while "wait" and script calls set both axes to 0.
            Input.axes["Horizontal"] = words[0] == "right" ? 1 : words[0] == "left" ? -1 : 0;
            Input.axes["Jump"] = words[0] == "jump" ? 1 : 0;
            Input.buttonsDown.Clear();
            // Jump counts as pressed down only in the first frame, so "jump 10" presses once while
            // the Jump axis stays held for all ten frames.
            if (words[0] == "jump" && i == 0) Input.buttonsDown.Add("Jump");
            Engine.Frame();
        }
        return Status();
    }
}

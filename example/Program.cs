// The start: plays the Unity engine's part for the scripts in src/. Each scene's objects are
// built in code as placeholders, with no scene files. Each input line is a button click, an arrow
// key or a line typed into the editor; frames and trigger contacts run after it, and one line
// of what the screen shows is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Program
{
    /// <summary>
    /// World distance of one grid step, across and up; half of each is the contact box in Contacts,
    /// and 20 steps right shows as 36.30.
    /// </summary>
    const float across = 1.815f, up = 1.53f;
    /// <summary>
    /// A line equal to one of these names is a click: it is sent as a message to every root object
    /// of the active scene.
    /// </summary>
    static readonly string[] buttons = { "StartGame", "loadInstructions", "loadMenu", "Quit", "onClickWriteCode", "onRun", "showHint", "Restart" };
    /// <summary>
    /// Indexed by build index minus one, so Level01 (index 1) ends 20 steps right, Level02 15 right
    /// and 6 up, and Level03 22 right; this needs the level scenes at indices 1 to 3 of the list
    /// set in the constructor.
    /// </summary>
    static readonly Vector3[] ends = { new Vector3(20 * across, 0, 0), new Vector3(15 * across, 6 * up, 0), new Vector3(22 * across, 0, 0) };
    /// <summary>
    /// The static handlers reach the game through this field, so only the most recently constructed
    /// Program is rebuilt or marked as quit.
    /// </summary>
    static Program current;
    public GameController level;
    public bool quit;
    Collider2D[] colliders;
    /// <summary>
    /// Colliders the player is inside now, so OnTriggerEnter2D fires once per entry rather than on
    /// every frame.
    /// </summary>
    HashSet<Collider2D> touching = new HashSet<Collider2D>();

    /// <summary>
    /// Subscribed once per process, so building many Programs, as the tests do, never stacks
    /// handlers.
    /// </summary>
    static Program()
    {
        SceneManager.sceneLoaded += (scene, mode) => current.Build(scene);
        Application.quitting += () => current.quit = true;
    }

    public Program()
    {
        // Must be set before LoadScene, which raises sceneLoaded at once and so calls Build on
        // current.
        current = this;
        // The time scale is static and a game over leaves it at 0, which would end every later
        // frame loop at once.
        Time.timeScale = 1f;
        SceneManager.scenesInBuild = new[] { "Menu", "Level01", "Level02", "Level03", "Credits", "Instructions" };
        SceneManager.LoadScene(0);
    }

    public static void Main()
    {
        Program game = new Program();
        Console.WriteLine(game.Screen());
        string line;
        while (!game.quit && (line = Console.ReadLine()) != null)
            Console.WriteLine(game.Do(line));
    }

    /// <summary>
    /// Each loaded scene starts from empty level state; new objects join the scene that LoadScene
    /// has just made active. Level scenes get the controller with its labels and panels, a player
    /// and two colliders; any other scene gets only a MENU.
    /// </summary>
    void Build(Scene scene)
    {
        level = null;
        colliders = new Collider2D[0];
        touching.Clear();
        if (scene.name.StartsWith("Level"))
        {
            level = new GameObject("GameController").AddComponent<GameController>();
            level.EditorText = Label("EditorText", "");
            level.game_over = Label("game_over", "GAME OVER");
            level.game_over.enabled = false;
            level.write_code = Label("write_code", "Write Code");
            level.Ans = Label("Ans", "");
            level.Ans.enabled = false;
            level.player = new GameObject("player");
            level.player.AddComponent<Player>();
            level.player.AddComponent<collision>();
            level.test = new GameObject("test");
            level.restart = Label("restart", "RESTART").gameObject;
            level.editor = new GameObject("editor");
            level.run = new GameObject("run");
            level.hint = new GameObject("hint");
            level.write = new GameObject("write");
            // The Wall sits one step left of the start, so the player's first step left reaches
            // it.
            colliders = new[] { Collider("End", ends[scene.buildIndex - 1]), Collider("Wall", new Vector3(-across, 0, 0)) };
        }
        else
            new GameObject("MENU").AddComponent<MENU>();
        // Start is sent only after every field above is assigned.
        Send("Start");
    }

    static Text Label(string name, string text)
    {
        Text label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Collider2D Collider(string name, Vector3 position)
    {
        Collider2D collider = new GameObject(name).AddComponent<Collider2D>();
        collider.transform.position = position;
        return collider;
    }

    void Send(string methodName)
    {
        // The roots come as a copied array, so if a handler loads another scene, the old scene's
        // remaining roots still get this message.
        foreach (GameObject gameObject in SceneManager.GetActiveScene().GetRootGameObjects())
            gameObject.SendMessage(methodName);
    }

    /// <summary>
    /// A line is first checked against the buttons, then against the key names, and otherwise is
    /// typed into the editor; outside a level such a line is ignored. At most 1000 frames then
    /// follow, stopping early once the time scale is 0 or quit is set.
    /// </summary>
    public string Do(string line)
    {
        if (buttons.Contains(line))
            Send(line);
        else if (Enum.GetNames<KeyCode>().Contains(line))
            Input.keyDown = Enum.Parse<KeyCode>(line);
        else if (level != null)
            level.EditorText.text += line + "\n";
        for (int frame = 0; frame < 1000 && Time.timeScale > 0 && !quit; frame++)
        {
            Send("FixedUpdate");
            Contacts();
            Send("Update");
            // A key counts as down for one frame only, so RightArrow moves the player once.
            Input.keyDown = null;
        }
        return Screen();
    }

    // A trigger contact starts when the player comes within half a step of a collider.
    void Contacts()
    {
        // Outside levels the collider array is empty, so level is never read here. Leaving the box
        // removes a collider, so coming back fires the trigger again; Add returns false while it
        // is already held.
        foreach (Collider2D collider in colliders)
        {
            Vector3 a = collider.transform.position, p = level.player.transform.position;
            bool near = Math.Abs(a.x - p.x) < across / 2 && Math.Abs(a.y - p.y) < up / 2;
            if (!near)
                touching.Remove(collider);
            else if (touching.Add(collider))
                level.player.SendMessage("OnTriggerEnter2D", collider);
        }
    }

    public string Screen()
    {
        string screen = SceneManager.GetActiveScene().name;
        if (level == null)
            return screen;
        Vector3 p = level.player.transform.position;
        // Invariant culture keeps a dot as the decimal point whatever the system locale.
        screen += FormattableString.Invariant($" | player {p.x:0.00;-0.00} {p.y:0.00;-0.00}");
        if (level.game_over.enabled)
            screen += " | " + level.game_over.text;
        if (level.Ans.enabled)
            screen += " | hint: " + level.Ans.text.Replace("\n", ", ");
        screen += " | shown:";
        // Panels are listed in this fixed order and only while active, which the tests' expected
        // strings rely on.
        foreach (GameObject shown in new[] { level.run, level.editor, level.hint, level.write, level.restart }.Where(o => o.activeSelf))
            screen += " " + shown.name;
        // The restart label gives the next step: RESTART, NEXT LEVEL or CREDITS.
        return screen + " | restart says " + level.restart.GetComponentInChildren<Text>().text + " | " + level.write_code.text;
    }
}

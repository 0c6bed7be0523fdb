// The start: does the engine's part. It builds a small scene in code, as the inspector would wire
// it, then runs one frame per line of standard input, the line naming the keys held in that frame
// by their KeyCode names (an empty line holds none), and prints what the scripts log.
using System;
using System.IO;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;

public class Demo
{
    /// <summary>
    /// Layer 8 holds the floor and the letter prefabs; the player's platform mask below is its bit,
    /// 1 &lt;&lt; 8 = 256.
    /// </summary>
    public const int PlatformLayer = 8;

    public GameObject player, snake;
    public gameManager manager;
    public audioManager audio;
    public testColliderManager stages;
    public ProCamera2DRooms rooms;

    /// <summary>
    /// Makes a scene object with a 0.9 by 0.9 collider, so boxes one unit apart do not overlap.
    /// </summary>
    public static GameObject Box(string name, float x, float y, string tag = "Untagged", int layer = 0, bool trigger = false)
    {
        var g = new GameObject(name) { tag = tag, layer = layer };
        g.transform.position = new Vector3(x, y);
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(0.9f, 0.9f);
        box.isTrigger = trigger;
        return g;
    }

    public static Demo Build()
    {
        // Clear empties the previous scene, timers and contacts and resets game time and keys, so
        // Build can run again.
        Engine.Clear();
        // Each input line is then a tenth of a second of game time, so ten lines move a body by
        // one second of its velocity.
        Time.deltaTime = 0.1f;
        var demo = new Demo();

        var sounds = new GameObject("AudioManager");
        // Kept inactive while its sound list is filled, because AddComponent on an active object
        // runs Awake at once; SetActive(true) then runs Awake with the list in place.
        sounds.SetActive(false);
        demo.audio = sounds.AddComponent<audioManager>();
        demo.audio.music = new[] { "BGM", "typingSound", "Hit", "doorOpen", "correctSound" }
            .Select(n => new Sounds { name = n, audioClip = new AudioClip { name = n }, volume = 1, pitch = 1, loop = n == "BGM" }).ToArray();
        sounds.SetActive(true);

        var floor = Box("Floor", 50, -1, layer: PlatformLayer);
        // Centred at x 50 and 120 wide, the floor spans x -10 to 110, with its top at y -0.5.
        floor.GetComponent<BoxCollider2D>().size = new Vector2(120, 1);
        Box("Exit", 3, 0, "Exit");
        Box("specialCollider", 0, 50).GetComponent<BoxCollider2D>().enabled = false;
        Box("stage4_door1", 90, 0).AddComponent<SpriteRenderer>();

        var camera = new GameObject("Camera");
        camera.AddComponent<ProCamera2D>();
        demo.rooms = camera.AddComponent<ProCamera2DRooms>();
        demo.stages = new GameObject("TestColliderManager").AddComponent<testColliderManager>();
        demo.stages.doorOpen = new Sprite { name = "doorOpen" };

        demo.manager = new GameObject("GameManager").AddComponent<gameManager>();
        demo.manager.createPos = new GameObject("createPos").transform;
        demo.manager.respawnPos = Enumerable.Range(0, 6).Select(i => new GameObject("respawnPos" + i).transform).ToArray();
        // Respawn points sit 20 units apart, at x 0.5, 20.5, 40.5 and so on up to 100.5.
        for (int i = 0; i < 6; i++) demo.manager.respawnPos[i].position = new Vector3(i * 20 + 0.5f, 0);
        demo.manager.alphaObjs = Enumerable.Range(0, 27).Select(i =>
        {
            // Indices 0 to 25 give letters A to Z, and 26 gives Space; each is marked a prefab, so
            // it stays out of the scene, physics and finds until Instantiate copies it.
            var letter = Box(i < 26 ? ((char)('A' + i)).ToString() : "Space", 0, 0, "Red", PlatformLayer);
            letter.AddComponent<Rigidbody2D>();
            Engine.Prefab(letter);
            return letter;
        }).ToArray();

        demo.player = Box("Player", -5, 0, "Player");
        demo.player.AddComponent<Rigidbody2D>();
        new GameObject("PlayerLight").transform.SetParent(demo.player.transform, false);
        demo.player.transform.GetChild(0).gameObject.SetActive(false);
        var setter = demo.player.AddComponent<AIDestinationSetter>();
        setter.enabled = false;
        var p = demo.player.AddComponent<Player>();
        // The mask is set by reflection, as the inspector would set it.
        Engine.SetField(p, "platformLayerMask", (LayerMask)(1 << PlatformLayer));
        p.procamRooms = demo.rooms;
        p.destinationSetter = setter;
        p.gameManager = demo.manager;
        p.createPos = demo.manager.createPos;
        p.moveSpd = 500;
        p.jumpVelocity = 5;
        p.pointsText = new GameObject("PointsText").AddComponent<Text>();

        // A trigger, so its contacts send OnTriggerEnter2D and OnTriggerExit2D instead of
        // collision messages.
        demo.snake = Box("Snake", 74, 0, trigger: true);
        demo.snake.AddComponent<Rigidbody2D>();
        var npc = demo.snake.AddComponent<npcSnake>();
        npc.player = demo.player.transform;
        npc.snake = Enumerable.Range(1, 4).Select(i => new GameObject("SnakeBody" + i).transform).ToList();
        for (int i = 0; i < 4; i++) npc.snake[i].position = new Vector3(73 - i, 0);
        return demo;
    }

    // Runs a frame per line until the input ends or a script quits; returns the frames run.
    public static int Run(TextReader input)
    {
        bool quit = false;
        // Application.Quit raises quitting, which sets quit; the loop checks the flag before
        // reading another line, so the frame that quits is the last.
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        int frames = 0;
        string line;
        while (!quit && (line = input.ReadLine()) != null)
        {
            // Names are split on spaces and commas and parsed ignoring case, so "a, space" holds A
            // and Space; an unknown name makes Enum.Parse throw and ends the run.
            Engine.Frame(line.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(k => Enum.Parse<KeyCode>(k, true)).ToArray());
            frames++;
        }
        Application.quitting -= onQuit;
        return frames;
    }

    static void Main()
    {
        Build();
        Run(Console.In);
    }
}

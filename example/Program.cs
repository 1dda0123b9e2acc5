// The host's part: builds the game's scenes in code (there are no scene files here), reads one
// command a line from standard input (click, press KEY, release KEY, wait N), runs frames on the
// engine stand-in and prints what the screen would show after each command.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// Holds the entry point and the scene builders; player and panels are static and are refilled each
/// time Build runs, so Status always reads what the last loaded scene made.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Whichever object the current scene built as the player; every builder sets it, and Status
    /// reads its position and scale after each command.
    /// </summary>
    public static GameObject player;
    /// <summary>
    /// Panels registered through Panel; cleared at every build so that Status lists only the
    /// current scene's panels, and only while they are active.
    /// </summary>
    static readonly List<GameObject> panels = new List<GameObject>();

    public static void Main(string[] args)
    {
        // The optional first argument is the scene index and the second the random seed,
        // defaulting to scene 0 and seed 1; int.Parse throws on anything that is not a number.
        Start(args.Length > 0 ? int.Parse(args[0]) : 0, args.Length > 1 ? int.Parse(args[1]) : 1);
        // Reads until end of input; a recognised command prints the status line, anything else
        // prints an error and runs no frame.
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(Command(line) ? Status() : "error: unknown command or key: " + line);
    }

    public static void Start(int scene, int seed)
    {
        // Seeding before the load means scripts that draw from Random get the same sequence for
        // the same seed, from their first Awake on.
        Random.InitState(seed);
        // The array order sets the build indexes, so a scene loaded by name maps to 0, 1 or 2
        // here.
        Engine.scenes = new[] { "ZigZag", "SampleScene", "Level2" };
        // Engine.Load empties the scene and then calls Build, both for the first load below and
        // for every scene change that a script requests.
        Engine.build = Build;
        // Each Instantiate prints the clone's name and world position as it happens, before the
        // status line of that command.
        Engine.instantiated = go => Console.WriteLine("+ " + go.name + " " + go.transform.position);
        Engine.Load(scene);
    }

    public static bool Command(string line)
    {
        // RemoveEmptyEntries makes extra spaces harmless; an empty line gives no words and falls
        // through to return false.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 1 && words[0] == "click") Input.Click();
        else if (words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out int frames) && frames >= 0)
        {
            // wait N runs exactly N frames and returns early, so "wait 0" runs none and "wait 3"
            // runs three, while click, press and release each run one frame below; a negative or
            // non-numeric count is rejected.
            for (int i = 0; i < frames; i++) Engine.Frame();
            return true;
        }
        else if (words.Length == 2 && (words[0] == "press" || words[0] == "release") && Enum.TryParse(words[1], out KeyCode key) && Enum.IsDefined(key))
        {
            // Enum.IsDefined in the test above rejects numeric words such as "7", which
            // Enum.TryParse would otherwise accept as an undefined KeyCode.
            if (words[0] == "press") Input.Press(key);
            else Input.Release(key);
        }
        else return false;
        // The click or key edge is visible to scripts during this single frame and is cleared by
        // Input.EndFrame at its end.
        Engine.Frame();
        return true;
    }

    public static string Status()
    {
        // A scene change requested during the frame has already been loaded at the frame's end, so
        // loadedLevel here shows the new index.
        string status = $"frame {Engine.frame} scene {Application.loadedLevel} player {player.transform.position} scale {player.transform.localScale}";
        // Prefabs were taken out of Engine.objects, so only active Texts in the scene appear, in
        // creation order.
        foreach (GameObject go in Engine.objects)
            if (go.activeInHierarchy && go.GetComponent<Text>() is Text text) status += $" {go.name}=\"{text.text}\"";
        foreach (GameObject panel in panels)
            if (panel.activeInHierarchy) status += " [" + panel.name + "]";
        return status;
    }

    static void Build(int scene)
    {
        // Printed before building, so the "+" lines from Instantiate calls inside the builder
        // follow it.
        Console.WriteLine($"load scene {scene} ({Engine.scenes[scene]})");
        // Engine.Load already removed the old panels from the scene; clearing the list stops
        // Status from reading them.
        panels.Clear();
        // Indexes other than 0 and 1 build the second level.
        if (scene == 0) ZigZag();
        else if (scene == 1) Flying();
        else SecondLevel();
    }

    /// <summary>
    /// The parent is set before localPosition, so x, y and z are relative to the parent; without
    /// one they are world coordinates. The constructor already adds the object to the scene.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged", Transform parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Returns the object rather than the collider, so the calls can be chained.
    /// </summary>
    static GameObject Box(GameObject go, float x, float y, float z, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// A root object carrying only a Text, which Status prints while it is active.
    /// </summary>
    static Text Label(string name, string text = "")
    {
        var label = Make(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// An inactive panel stays out of Status until a script activates it.
    /// </summary>
    static GameObject Panel(string name, bool active)
    {
        GameObject panel = Make(name);
        panel.SetActive(active);
        panels.Add(panel);
        return panel;
    }

    /// <summary>Sets a private [SerializeField] as the scene file would.</summary>
    static void Serialized(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    static GameObject Food(string name)
    {
        // A tagged trigger with a spinning FoodController; Engine.Prefab then removes it from the
        // scene, so it gets no messages until the spawner instantiates a copy.
        GameObject food = Box(Make(name, tag: "Food"), 2, 2, 2, true);
        food.AddComponent<FoodController>().RotateSpeed = 2;
        return Engine.Prefab(food);
    }

    /// <summary>Scene 0, the zigzag run. A platform is a 3 x 6 x 3 box (scale 0.3, so the path steps 3)
    /// with its top at y 3 and a trigger 1 high on it; food hovers where the ball runs into it.</summary>
    static void ZigZag()
    {
        new GameObject("GameController").AddComponent<GameController>();
        // This one Score label is shared by ScoreManager and, through scoreText below, by
        // UiManager.
        Text score = Label("Score");
        new GameObject("ScoreManager").AddComponent<ScoreManager>().scoreText = score;
        var ui = new GameObject("UiManager").AddComponent<UiManager>();
        // Only the start panel begins active; the game-over and won panels show up in Status once
        // a script activates them.
        ui.startPanel = Panel("StartPanel", true);
        ui.gameOverPanel = Panel("GameOverPanel", false);
        ui.gameWonPanel = Panel("GameWonPanel", false);
        ui.scoreText = score;
        ui.finalScoreText = Label("FinalScore");
        ui.highScoreText = Label("HighScore");

        GameObject platform = Box(Make("Platform"), 10, 6, 10);
        platform.transform.localScale = new Vector3(0.3f, 1, 0.3f);
        platform.AddComponent<Rigidbody>().isKinematic = true;
        // With a y scale of 1, the trigger centred at local y 3.5 spans y 3 to 4, resting on the
        // platform's top face at 3.
        Box(Make("Trigger", 0, 3.5f, 0, parent: platform.transform), 10, 1, 10, true).AddComponent<TriggerCherker>();
        // Prefab first takes the template and its Trigger child out of the scene; the clone at the
        // origin, named Platform(Clone), is the platform the ball starts on.
        Object.Instantiate(Engine.Prefab(platform), Vector3.zero, Quaternion.identity);

        var spawner = new GameObject("PlatformSpawner").AddComponent<PlatformSpawner>();
        spawner.platform = platform;
        spawner.muffin = Food("muffin");
        spawner.iceCream = Food("iceCream");
        spawner.cake = Food("cake");
        spawner.croissant = Food("croissant");
        spawner.donnut = Food("donnut");
        // The won-game pickup carries no script; only its WonGame tag marks it.
        spawner.hamburgerGameWon = Engine.Prefab(Box(Make("hamburger", tag: "WonGame"), 1, 1, 1, true));
        spawner.flower = Make("flower");
        spawner.flower.AddComponent<Spin>();
        spawner.tree = Make("tree");
        spawner.tree.AddComponent<SpinFree>().spin = true;
        spawner.plant = Make("plant");
        spawner.plant.AddComponent<RotateGameObject>().rot_speed_y = 45;
        // The decorations get their scripts before they become prefabs, so every spawned copy gets
        // its own clones of those components.
        Engine.Prefab(spawner.flower);
        Engine.Prefab(spawner.tree);
        Engine.Prefab(spawner.plant);

        // The 1-high ball centred at y 3.5 rests exactly on the platform's top at 3.
        player = Box(Make("Ball", 0, 3.5f, 0, "Ball"), 1, 1, 1);
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        var ball = player.AddComponent<MyPlayerController>();
        // speed and jumpForce are private fields set through reflection; a misspelt name makes
        // GetField return null, and the SetValue call then throws.
        Serialized(ball, "speed", 6f);
        Serialized(ball, "jumpForce", 4f);
        ball.particle = Make("particle");
        ball.particle.AddComponent<sphereRot>();
        ball.burgerParticle = Make("burgerParticle");
        var burst = ball.burgerParticle.AddComponent<RotateGameObject>();
        burst.local = true;
        burst.rot_speed_x = 90;
        Engine.Prefab(ball.particle);
        Engine.Prefab(ball.burgerParticle);
        // The bonus label starts active showing +1, so it appears in Status from the first frame.
        ball.scoreBonus = Label("ScoreBonus", "+1").gameObject;
        ball.scoreBonus.AddComponent<Animator>();
        ball.eatSound = player.AddComponent<AudioSource>();

        // The MainCamera tag together with an active Camera makes this object Camera.main.
        GameObject camera = Make("Main Camera", -10, 13.5f, -10, "MainCamera");
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<CameraFollow>();
        follow.ball = player;
        follow.lerpRate = 5;

        GameObject changer = Make("LevelChanger");
        // The first SetTrigger("fadeOut") on this Animator schedules OnFadeComplete one second
        // later on every script of this object; at 0.02 s a frame that is 50 frames.
        changer.AddComponent<Animator>().AddEvent("fadeOut", "OnFadeComplete", 1f);
        changer.AddComponent<LevelChangerScript>();
    }

    static GameObject Ground(float size)
    {
        GameObject ground = Box(Make("Ground", 0, -0.5f, 0), 1, 1, 1);
        ground.transform.localScale = new Vector3(size, 1, size);
        return ground;
    }

    /// <summary>Scene 1, the flying level, on a 50 x 50 ground with its top at y 0: pickups, a brick
    /// and the edge straight ahead (+z), the Hamburger to the right (+x).</summary>
    static void Flying()
    {
        // Scaled to 50, the unit box spans -25 to 25 on x and z, with its top at y 0.
        Ground(50);
        // The 2-high box centred at y 1 stands on the ground's top at 0.
        player = Box(Make("bigvegas", 0, 1, 0), 1, 2, 1);
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>();
        player.AddComponent<charController>();
        player.AddComponent<WallCollision>();
        new GameObject("GameMng").AddComponent<GameMng>();
        Text stamina = Label("Stamina");
        stamina.gameObject.AddComponent<script>().scoreText = stamina;

        GameObject camera = Make("Main Camera", 0, 4, -8, "MainCamera");
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<charFollow>();
        follow.CharTransform = player.transform;
        follow.LookAtChar = true;

        Box(Make("Food", 0, 1, 6, "food"), 1, 1, 1).AddComponent<PickupObjs>();
        Box(Make("Item", 0, 1, 10, "item"), 1, 1, 1).AddComponent<PickupObjs>();
        // The Drop object becomes a prefab at once, and only the brick's script holds it.
        Box(Make("Brick", 0, 1, 14, "brick"), 1, 1, 1).AddComponent<Particle_System_Drop>().Drop = Engine.Prefab(Make("Drop"));
        Box(Make("Hamburger", 10, 1, 0), 1, 1, 1);

        GameObject wheel = Make("Wheel", -10, 1, -10);
        wheel.AddComponent<Rigidbody>().useGravity = false;
        var wheelController = wheel.AddComponent<ExampleWheelController>();
        wheelController.acceleration = 50;
        // The wheel's own Renderer serves as its motion-vector renderer; its Material starts with
        // no values, so GetFloat reads 0 until a script sets one.
        wheelController.motionVectorRenderer = wheel.AddComponent<Renderer>();
    }

    /// <summary>Scene 2, the second level, on a 60 x 60 ground: the camera looks along +z, so the
    /// player walks along z past a point, the gem and the finish toward the enemy.</summary>
    static void SecondLevel()
    {
        Ground(60);
        player = Make("Player", 0, 1, 0, "Player");
        player.transform.localScale = new Vector3(2, 1, 2);
        player.AddComponent<CharacterController>().size = new Vector3(0.5f, 2, 0.5f);
        player.AddComponent<Animator>();
        player.AddComponent<bigvegasMovementLvl2>();
        new GameObject("PlayerManager").AddComponent<PlayerManagerLvl2>().player = player;
        // One DeadText label is shared by the shrink script, the enemy and the finish, so any of
        // them can write to it.
        GameObject dead = Label("DeadText").gameObject;
        var shrink = new GameObject("Scale").AddComponent<setScaleLvl2>();
        shrink.player = player;
        shrink.deadText = dead;

        // The enemy trigger stands at z 28, 13 units past the finish at z 15.
        GameObject enemy = Box(Make("Enemy", 0, 1, 28), 1, 2, 1, true);
        enemy.AddComponent<NavMeshAgent>().stoppingDistance = 2;
        enemy.AddComponent<EnemyControllerLvl2>().deadText = dead;
        Make("EnemyModel", parent: enemy.transform).AddComponent<Animator>();

        GameObject point = Box(Make("Point", 0, 1, 5), 1, 1, 1, true);
        point.AddComponent<CollectPointsLvl2>().collectSound = point.AddComponent<AudioSource>();
        new GameObject("ScoringSystem").AddComponent<ScoringSystemLvl2>().scoreText = Label("ScoreText").gameObject;
        GameObject gem = Box(Make("Gem", 0, 1, 10), 1, 1, 1, true);
        var turning = gem.AddComponent<GemRotateLvl2>();
        turning.RotateSpeed = 2;
        turning.TheGem = gem;
        Box(Make("Finish", 0, 1, 15), 4, 2, 1, true).AddComponent<levelControlLvl2>().deadText = dead;

        GameObject camera = Make("Main Camera", 0, 6, -8, "MainCamera");
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<CameraFollowLvl2>();
        // The camera both follows and looks at the player, from an offset 5 up and 8 behind along
        // z.
        follow.target = follow.lookTarget = player.transform;
        follow.offset = new Vector3(0, 5, -8);
    }
}

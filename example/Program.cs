// The start: does the engine's part, building the scenes and assets in code and running a frame a line.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each Play line advances time in steps of this size, so a "wait 12.1" line runs
    /// Math.Round(12.1 / 0.02) = 605 frames, and every wait is rounded to the nearest 0.02 s.
    /// </summary>
    public const float FrameTime = 0.02f;
    /// <summary>
    /// Build reassigns these on every scene load, but loading the menu sets only menu, so the
    /// others keep pointing at the previous level's objects; Status returns early in the Menu scene
    /// and never reads them there.
    /// </summary>
    public static Hoofdmenu menu;
    public static BezièrGod train;
    public static WiggleMultiplier wagon, extension;
    public static SimpleNode mover;
    public static SwitchNodes lever;
    public static BarnDoor door;
    public static UITracker tracker;

    public static void Main()
    {
        Start();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            Play(line);
            Console.WriteLine(Status());
        }
    }

    /// <summary>
    /// Registers the scene names, makes Build the scene factory, builds the prefab assets and loads
    /// scene 0 (Menu); Host.Load clears the live objects, so calling this again, as the tests do,
    /// starts the game over.
    /// </summary>
    public static void Start()
    {
        Host.scenes = new() { "Menu", "Level" };
        Host.build = Build;
        Host.quit = false;
        GameObject mans = new GameObject("mans");
        mans.AddComponent<ManFlyManager>().flying_chance = 0.25f;
        for (int i = 0; i < 4; i++)
        {
            // i % 2 - 0.5f and the integer division i / 2 - 0.5f put the four passengers on a 2 by
            // 2 grid at x and z of -0.5 or 0.5; for example, i = 3 gives (0.5, 0, 0.5).
            GameObject man = Make("Passenger", i % 2 - 0.5f, 0, i / 2 - 0.5f, mans.transform, 0.5f);
            man.AddComponent<Rigidbody>().isKinematic = true;
            man.AddComponent<ManFlyBehaviour>();
            Make("Explosion", 0, 0, 0, man.transform).AddComponent<ParticleSystem>();
        }
        // Host.Asset stores the group in Resources and drops it from the live objects, so the
        // template itself never gets Awake, Update or collisions.
        Host.Asset("mans", mans);
        foreach (string sound in new[] { "SoundComponent", "SoundComponent 1" })
        {
            GameObject go = new GameObject(sound);
            go.AddComponent<AudioSource>().playOnAwake = true;
            go.AddComponent<SoundCompo>();
            Host.Asset(sound, go);
        }
        Host.Load(0);
    }

    public static void Play(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The first word picks the command: exit and level act before the frame runs. Any line
        // other than wait still runs one frame with all of its words held as keys, so "level 1"
        // also holds the keys "level" and "1".
        string first = words.Length > 0 ? words[0] : "";
        if (first == "exit")
        {
            menu.Exit();
        }
        if (first == "level")
        {
            menu.LoadLevel(int.Parse(words[1]));
        }
        // The camera sits at (0, 50, 0), turned 90 degrees about x, so the stub's ScreenPointToRay
        // turns "click x y" into a ray straight down through world (x, 50, y); "click 25 10" lands
        // on the Lever and "click 10 10" on the Bridge lever.
        Vector3? click = first == "click" ? new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0) : null;
        // Wait frames hold no keys, so a wait also releases any key pressed before it.
        for (int i = first == "wait" ? (int)Math.Round(float.Parse(words[1]) / FrameTime) : 1; i > 0; i--)
        {
            Host.Frame(FrameTime, first == "wait" ? new string[0] : words, click);
        }
    }

    public static string Status()
    {
        string status = SceneManager.GetActiveScene().name + " t=" + Time.time.ToString("F2");
        if (status.StartsWith("Menu"))
        {
            return status;
        }
        // The door counts as shut while its first Rigidbody child, the Door piece at x 59, is
        // still kinematic.
        return $"{status} train {Pose(train)} wagons {Pose(wagon)} {Pose(extension)} mover {Pose(mover)} door "
            + (door.GetComponentInChildren<Rigidbody>().isKinematic ? "shut" : "free") + $" lever {lever.tag} "
            + (lever.leftNodes.activeSelf ? "left" : "right") + $" passengers {UnityEngine.Object.FindObjectsOfType<ManFlyBehaviour>().Length} {tracker.kills.text}";
    }

    static string Pose(Component c) => $"{c.transform.position} {c.transform.rotation.eulerAngles}";

    static void Build(int scene)
    {
        GameObject root = Make("Menu", 0, 50, 0, null, 0, "MainCamera");
        menu = root.AddComponent<Hoofdmenu>();
        menu.MenuLevel = "Menu";
        if (scene == 0)
        {
            return;
        }
        root.transform.rotation = Quaternion.Euler(90, 0, 0);
        root.AddComponent<Camera>();
        root.AddComponent<AudioSource>();
        Switch lever_switch = root.AddComponent<Switch>();
        lever_switch.switchActive = new Material { name = "active" };
        lever_switch.switchInactive = new Material { name = "inactive" };
        tracker = root.AddComponent<UITracker>();
        tracker.kills = root.AddComponent<Text>();

        // Wagons are parented at x -3 and -6, and the stub's Transform derives a child's world
        // position from its parent's, so they follow the train.
        GameObject t = Make("Train", 0, 0, 0, null, 2, "Train", true);
        train = t.AddComponent<BezièrGod>();
        train.speed = 5;
        train.audiOn = true;
        train.currentTrigger = t.GetComponent<Collider>();
        t.AddComponent<AudioSource>();
        GameObject w = Make("Wagon", -3, 0, 0, t.transform);
        wagon = w.AddComponent<WiggleMultiplier>();
        wagon.xRot = 10;
        wagon.zRot = 5;
        w.AddComponent<AudioSource>();
        Make("Restock", -3, 1, 0, w.transform, 1).AddComponent<Restock>();
        extension = Make("Wagon 2", -6, 0, 0, t.transform).AddComponent<WiggleExtension>();
        extension.xRot = 5;
        extension.zRot = 5;

        // Both groups hold a node at (30, 0, 0), yawed 0 and 90 degrees. Physics only sees active
        // objects, so only the node of whichever group is active can collide.
        GameObject on = new GameObject("Straight on"), away = new GameObject("Turn away");
        Node(30, 0, 0, on.transform);
        Node(30, 0, 90, away.transform);
        away.SetActive(false);
        GameObject l = Make("Lever", 25, 0, 10, null, 2, "Switch");
        l.AddComponent<Animator>();
        l.AddComponent<Renderer>().material = lever_switch.switchActive;
        lever = l.AddComponent<SwitchNodes>();
        lever.leftNodes = on;
        lever.rightNodes = away;
        Make("Bridge lever", 10, 0, 10, null, 2, "BridgeSwitch").AddComponent<Animator>();

        Node(61.5f, 0, 270, null);
        GameObject d = Make("Barn door", 60, 0, 20, null, 4, "Untagged", true);
        d.AddComponent<AudioSource>();
        door = d.AddComponent<BarnDoor>();
        Make("Door piece", 59, 0, 20, d.transform).AddComponent<Rigidbody>();
        Make("Door piece", 61, 0, 20, d.transform).AddComponent<Rigidbody>();
        Make("Station", 60, 0, 40, null, 4, "Station", true);
        Make("Obstacle", 60, 1, 55, null, 6, "DetachMan");
        Make("Finish", 60, 0, 80, null, 4, "Untagged", true).AddComponent<Finish>();

        mover = Make("Mover", 0, 0, -30, null, 1, "Untagged", true).AddComponent<SimpleNode>();
        mover.speed = 3;
        Node(10, -30, 90, null);
    }

    static void Node(float x, float z, float yaw, Transform parent)
    {
        Make("Node", x, 0, z, parent, 1, "Node").transform.rotation = Quaternion.Euler(0, yaw, 0);
    }

    static GameObject Make(string name, float x, float y, float z, Transform parent, float size = 0, string tag = "Untagged", bool trigger = false)
    {
        // The parent is set before the position, and the stub's parent setter keeps the world
        // pose, so x, y and z are always world coordinates. A size of 0 leaves the object with no
        // collider.
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, z);
        if (size > 0)
        {
            Collider c = go.AddComponent<Collider>();
            c.size = new Vector3(size, size, size);
            c.isTrigger = trigger;
        }
        return go;
    }
}

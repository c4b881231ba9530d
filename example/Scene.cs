// The engine's part of the start: builds the objects a scene would hold, with the game's own
// classes and their serialized fields, registers its screens as resources for the state machine,
// and feeds a child's taps and drags. No game logic here.
using System;
using System.Collections.Generic;
using Alverix;
using Princess;
using Soomla.Store;
using UnityEngine;
using UnityEngine.Audio;
using Utils;

public class Scene
{
    public StateMachine StateMachine;
    public AudioMixer Mixer;

    /// <summary>
    /// The live copy of a registered screen, made by the state machine when it entered a state
    /// naming it; null while no state shows it.
    /// </summary>
    public GameObject Screen(string name)
    {
        Transform screen = StateMachine.transform.Find(name + "(Clone)");
        return screen == null ? null : screen.gameObject;
    }

    public GameObject MainMenu { get { return Screen("Main Menu"); } }
    public GameObject Gameboard { get { return Screen("Gameboard 1"); } }
    public Play Splash { get { return MainMenu.GetComponentsInChildren<Play>(true)[0]; } }
    public MainMenuButton BoardButton { get { return MainMenu.GetComponentsInChildren<MainMenuButton>()[0]; } }
    public JigsawElement[] Pieces { get { return Gameboard.GetComponentsInChildren<JigsawElement>(true); } }
    public Transform[] Targets { get { return OnBoard("Target 1", "Target 2"); } }
    public Transform[] SpawnPoints { get { return OnBoard("Spawn 1", "Spawn 2"); } }
    public SpriteRenderer Panda { get { return Gameboard.transform.Find("Panda").GetComponent<SpriteRenderer>(); } }

    private Transform[] OnBoard(params string[] names)
    {
        return Array.ConvertAll(names, Gameboard.transform.Find);
    }

    /// <summary>
    /// A GameObject built inactive, so its fields can be set before Awake; Activate wakes it.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        if (parent != null)
            gameObject.transform.SetParent(parent, false);
        gameObject.transform.localPosition = new Vector3(x, y, 0);
        return gameObject;
    }

    /// <summary>
    /// Adds a component and sets its serialized fields from name, value pairs.
    /// </summary>
    public static T Add<T>(GameObject gameObject, params object[] fields) where T : Component
    {
        return Set(gameObject.AddComponent<T>(), fields);
    }

    public static T Asset<T>(string name, params object[] fields) where T : ScriptableObject
    {
        T asset = Set(ScriptableObject.CreateInstance<T>(), fields);
        asset.name = name;
        return asset;
    }

    public static T Set<T>(T target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
            Engine.SetField(target, (string)fields[i], fields[i + 1]);
        return target;
    }

    public static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }

    public static AudioAsset Sound(string name, float seconds = 0.5f)
    {
        return Asset<AudioAsset>(name, "audioClip", AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false));
    }

    /// <summary>
    /// A Spine object: SkeletonAnimation, LocalEvents and an AnimationController, with one
    /// AnimationEntry child per key, spine animation and loop triple.
    /// </summary>
    public static AnimationController Animated(string name, Transform parent, params object[] entries)
    {
        GameObject gameObject = Make(name, parent);
        Add<SkeletonAnimation>(gameObject);
        Add<LocalEvents>(gameObject);
        for (int i = 0; i < entries.Length; i += 3)
            Add<AnimationEntry>(Make((string)entries[i], gameObject.transform), "key", entries[i], "spineAnimation", entries[i + 1], "loop", entries[i + 2]);
        var controller = Add<AnimationController>(gameObject);
        foreach (Transform child in Children(gameObject.transform))
            child.gameObject.SetActive(true);
        return controller;
    }

    public static IEnumerable<Transform> Children(Transform transform)
    {
        for (int i = 0; i < transform.childCount; i++)
            yield return transform.GetChild(i);
    }

    public static BoxCollider2D Area(GameObject gameObject, float size = 1f)
    {
        return Add<BoxCollider2D>(gameObject, "size", new Vector2(size, size));
    }

    public static Node Node(string name, bool entry, params string[] gameObjects)
    {
        return Asset<Node>(name, "entryPoint", entry, "gameObjects", gameObjects, "nodeName", name);
    }

    /// <summary>
    /// A link from one node to another, followed once the given state event is received.
    /// </summary>
    public static void Link<TEvent>(Node from, Node to)
    {
        var condition = Asset<EventReceivedCondition>("On " + typeof(TEvent).Name, "event", typeof(TEvent).FullName);
        from.AddLink(Asset<Link>(from.name + " -> " + to.name, "from", from, "to", to, "conditions", new LinkCondition[] { condition }));
    }

    /// <summary>
    /// A screen built inactive and registered as a resource under its name, for the state
    /// machine to instantiate.
    /// </summary>
    public static GameObject Resource(string name)
    {
        GameObject screen = Make(name);
        Engine.AddResource(name, screen);
        return screen;
    }

    /// <summary>
    /// The game: boot, main menu with the splash and board 1's button, and board 1, a two-piece
    /// jigsaw that the panda watches.
    /// </summary>
    public static Scene Build()
    {
        var scene = new Scene();
        var camera = Make("Main Camera");
        Add<Camera>(camera);
        camera.SetActive(true);

        GameObject boot = Resource("Boot");
        Add<SoomlaInitialize>(boot);
        Add<GrowInitalizer>(boot);
        Add<FrameRateSpecifier>(boot, "frameRate", 60);
        Add<Initializer>(boot, "initializerObjects", new[] { boot });

        GameObject mainMenu = Resource("Main Menu");
        Add<ExitGame>(mainMenu, "inMainMenu", true);
        scene.Mixer = new AudioMixer { name = "Mixer" };
        GameObject splash = Make("Splash", mainMenu.transform);
        Add<Play>(splash, "path", "splash.mp4", "audioMixer", scene.Mixer);
        splash.SetActive(true);
        GameObject button = Make("Board 1 Button", mainMenu.transform, -4, 0);
        var buttonAnimation = Add<MainMenuAnimation>(button, "spriteRenderer", Add<SpriteRenderer>(button),
            "incompleteAnim", new List<Sprite> { Sprite("button"), Sprite("button wiggle") },
            "completeAnim", new List<Sprite> { Sprite("button star"), Sprite("button star shine") });
        Add<MainMenuButton>(button, "tapArea", Area(button, 2f), "gameboard", 1,
            "event", typeof(GoToGameboardOneEvent).FullName, "menuAnimation", buttonAnimation);
        button.SetActive(true);

        GameObject gameboard = Resource("Gameboard 1");
        Transform board = gameboard.transform;
        Add<Gameboard>(gameboard, "gameboardId", 1);
        Add<ExitGame>(gameboard, "inMainMenu", false);
        Add<GameboardCompletion>(gameboard, "eventOnCompletion", typeof(GoToMainMenuEvent).FullName);
        AnimationController panda = Animated("Panda", board, "idle", "panda_idle", true, "complete", "panda_drink", false);
        var pandaSprite = Add<SpriteRenderer>(panda.gameObject);
        AnimationController bear = Animated("Mr Bear", board, "pop up", "bear_pop_up", false);
        var functions = Add<GeneralGameboardFunctions>(gameboard, "bearController", bear,
            "localEvents", new[] { panda.GetComponent<LocalEvents>() }, "mrBearDelay", 0.5f);

        GameObject inventoryObject = Make("Inventory", board);
        var pieces = new List<InventoryItem>();
        var spawnPoints = new Transform[2];
        AudioAsset lockSound = Sound("lock");
        for (int i = 0; i < 2; i++)
        {
            Transform target = Make("Target " + (i + 1), board, 2 + 2 * i, 1).transform;
            spawnPoints[i] = Make("Spawn " + (i + 1), board, -5 + 2 * i, -3).transform;
            GameObject piece = Make("Piece " + (i + 1), inventoryObject.transform);
            Add<SpriteRenderer>(piece, "sprite", Sprite("piece " + (i + 1)));
            var draggable = Add<Draggable>(piece, "tapArea", Area(piece), "speed", 0.5f);
            pieces.Add(Add<JigsawElement>(piece, "draggable", draggable, "target", target,
                "maxDistanceFromTarget", 0.5f, "lockSound", lockSound, "hopHeight", 1f));
            piece.SetActive(true);
        }
        var inventory = Add<Inventory>(inventoryObject, "items", pieces);
        inventoryObject.SetActive(true);
        var spawner = Add<InstantInventorySpawner>(gameboard, "inventory", inventory, "spawnPoints", spawnPoints);
        var jigsaw = Add<Jigsaw>(gameboard, "inventory", inventory, "spawner", spawner,
            "animationController", panda, "completeEvent", "complete", "delay", 0.5f);
        Add<GameboardController>(gameboard, "pandaSprites", new[] { Sprite("panda"), Sprite("panda happy"), Sprite("panda chocomilk") },
            "gameBoardJigsaw", jigsaw, "spriteToChange", pandaSprite, "changeAnimCooldown", 1f, "gameboardFunctions", functions);
        panda.gameObject.SetActive(true);
        bear.gameObject.SetActive(true);

        GameObject machine = Make("StateMachine");
        Node bootNode = Node("State: Boot", true, "Boot");
        Node menuNode = Node("State: Main Menu", false, "Main Menu");
        Node boardNode = Node("State: Gameboard 1", false, "Gameboard 1");
        Link<InitializedEvent>(bootNode, menuNode);
        Link<GoToGameboardOneEvent>(menuNode, boardNode);
        Link<GoToMainMenuEvent>(boardNode, menuNode);
        scene.StateMachine = Add<StateMachine>(machine, "canvas", Asset<StateCanvas>("Game", "nodes", new List<Node> { bootNode, menuNode, boardNode }));

        GameObject ads = Make("Ads");
        Add<RefreshAdsData>(ads, "refreshRate", 60f, "idleInterstitialCooldown", 30f, "stateMachine", scene.StateMachine);
        machine.SetActive(true);
        ads.SetActive(true);
        return scene;
    }
}

/// <summary>
/// A child's fingers on the screen: the host turns world points into touches and runs frames.
/// </summary>
public static class Child
{
    public static Vector2 Screen(Vector3 world)
    {
        return Camera.main.WorldToScreenPoint(world);
    }

    public static void Tap(Vector3 world)
    {
        Input.SetTouches(Screen(world));
        Engine.Step();
        Input.SetTouches();
        Engine.Step();
    }

    /// <summary>
    /// Puts a finger down at from, slides it to to over the given frames, holds it there a few
    /// frames and lifts it.
    /// </summary>
    public static void Drag(Vector3 from, Vector3 to, int frames = 20)
    {
        for (int i = 0; i <= frames; i++)
        {
            Input.SetTouches(Screen(Vector3.Lerp(from, to, (float)i / frames)));
            Engine.Step();
        }
        Engine.Run(0.3f);
        Input.SetTouches();
        Engine.Step();
    }
}

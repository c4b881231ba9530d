/*
 * Xunit tests that build small gameboards in code, drive them with simulated touches and engine
 * time, and check the sprites, Spine slots, animations, flags and completion events that follow.
 * Each test makes its objects with Scene, sets fields by name, activates them, then plays with
 * Child.Tap and Child.Drag or the Hold and Lift helpers. Between gestures it advances time with
 * Engine.Step or Engine.Run. The helpers Piece, Jigsaw and Slots put together the jigsaw and
 * slot-changer setups that several tests share. The completed counter, fed by a global listener,
 * lets tests check exactly when a board reports completion.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Alverix;
using Princess;
using UnityEngine;
using Utils;
using Xunit;

public class BoardTests : World
{
    /// <summary>
    /// Counts GameboardCompletionEvent raises. xUnit makes a new instance per test, so it starts at
    /// 0 in every test.
    /// </summary>
    private int completed;

    /// <summary>
    /// A camera object is made and activated first, so that the helpers converting world positions
    /// to screen touches have one to use.
    /// </summary>
    public BoardTests()
    {
        var camera = Scene.Make("Camera");
        Scene.Add<Camera>(camera);
        camera.SetActive(true);
        GlobalEvents.AddListener<GameboardCompletionEvent>(evt => completed++);
    }

    /// <summary>
    /// Reads a non-public instance field, walking up the base types because the field may be
    /// declared on a parent class, such as "target" on JigsawElement when the piece is an
    /// OrderedJigsawElement. If no type in the chain declares the name, type becomes null after
    /// object and the loop throws a NullReferenceException.
    /// </summary>
    private static T Field<T>(object target, string name)
    {
        Type type = target.GetType();
        FieldInfo field;
        while ((field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)) == null)
            type = type.BaseType;
        return (T)field.GetValue(target);
    }

    /// <summary>
    /// Gives the name of the attachment that the named skeleton slot currently shows, which is how
    /// tests see slot changes on a Spine animal.
    /// </summary>
    private static string Shown(AnimationController controller, string slot)
    {
        return controller.GetComponent<SkeletonAnimation>().Skeleton.FindSlot(slot).AttachmentName;
    }

    /// <summary>
    /// slots holds pairs: a slot name, then its attachment names separated by spaces. The ++i
    /// inside the loop steps over the second item of each pair. For example, "oyster0", "oyster0
    /// open0 6_Open_Oyster_Pearl" adds slot oyster0 with three attachments. An odd count throws
    /// IndexOutOfRangeException on the last name.
    /// </summary>
    private static SlotsChanger Slots(AnimationController controller, params string[] slots)
    {
        var spine = controller.GetComponent<SkeletonAnimation>();
        for (int i = 0; i < slots.Length; i++)
            spine.Skeleton.AddSlot(slots[i], slots[++i].Split(' '));
        return Scene.Add<SlotsChanger>(controller.gameObject, "mySkeletonAnimation", spine, "myAnimController", controller);
    }

    /// <summary>
    /// Makes an inactive draggable piece whose target object is made with x = targetX and y = 2. A
    /// drop counts as on target within maxDistanceFromTarget 0.5. The fields pairs are then set on
    /// the finished element, as the "spineSlot" and "spineAttachment" pairs are for the wing.
    /// </summary>
    private static JigsawElement Piece<T>(float targetX, params object[] fields) where T : JigsawElement
    {
        var piece = Scene.Make("Piece");
        var draggable = Scene.Add<Draggable>(piece, "tapArea", Scene.Area(piece), "speed", 0.5f);
        return Scene.Set(Scene.Add<T>(piece, "draggable", draggable, "target", Scene.Make("Target", null, targetX, 2).transform,
            "maxDistanceFromTarget", 0.5f, "hopHeight", 1f), fields);
    }

    // Pieces in an inventory, spawned one a point along the bottom, watched by an inactive jigsaw.
    private static Jigsaw Jigsaw(AnimationController animal, params JigsawElement[] pieces)
    {
        // The same pieces list serves as the inventory items and, through the spawner, as what the
        // jigsaw watches.
        var board = Scene.Make("Board");
        var inventory = Scene.Add<Inventory>(board, "items", new List<InventoryItem>(pieces));
        var points = new Transform[pieces.Length];
        // There is one spawn point per piece at x = 3i - 4 and y = -3, so two pieces get x = -4
        // and x = -1.
        for (int i = 0; i < points.Length; i++)
            points[i] = Scene.Make("Spawn", null, 3 * i - 4, -3).transform;
        var spawner = Scene.Add<InstantInventorySpawner>(board, "inventory", inventory, "spawnPoints", points);
        return Scene.Add<Jigsaw>(board, "inventory", inventory, "spawner", spawner, "animationController", animal,
            "completeEvent", "complete", "delay", 0.5f);
    }

    /// <summary>
    /// Drags from the piece's current position to the target stored in its private "target" field,
    /// so the drop lands exactly on target.
    /// </summary>
    private static void Drop(JigsawElement piece)
    {
        Child.Drag(piece.transform.position, Field<Transform>(piece, "target").position);
    }

    /// <summary>
    /// Puts one touch at the screen point of a world position and lets 0.1 s pass, so components
    /// see a press that is still held. Lift clears all touches the same way, and the two are paired
    /// to test press and release apart.
    /// </summary>
    private static void Hold(Vector3 world)
    {
        Input.SetTouches(Child.Screen(world));
        Engine.Run(0.1f);
    }

    private static void Lift()
    {
        Input.SetTouches();
        Engine.Run(0.1f);
    }

    [Fact]
    public void JigsawLocksPlacedPiecesKeepsTheirSlotsAndCompletes()
    {
        // The bird has a looping idle and a one-shot complete animation, and its wing slot has the
        // single attachment wing_blue that the wing piece asks for.
        var bird = Scene.Animated("Bird", null, "idle", "bird_idle", true, "complete", "bird_happy", false);
        var slots = Slots(bird, "wing", "wing_blue");
        var wing = Piece<JigsawElement>(2, "spineSlot", "wing", "spineAttachment", "wing_blue");
        var beak = Piece<JigsawElement>(5);
        var jigsaw = Scene.Set(Jigsaw(bird, wing, beak), "slotChanger", slots);
        // One screen, entered through the state machine as the game enters its boards, and played on its live copy.
        GameObject screen = Scene.Resource("Board");
        // The parts are moved under the screen resource with worldPositionStays false before the
        // state machine enters the Board node.
        foreach (Component part in new Component[] { bird, jigsaw, wing, beak })
            part.transform.SetParent(screen.transform, false);
        bird.gameObject.SetActive(true);
        jigsaw.gameObject.SetActive(true);
        GameObject machine = Scene.Make("Machine");
        Scene.Add<StateMachine>(machine, "canvas", Scene.Asset<StateCanvas>("Test", "nodes", new List<Node> { Scene.Node("Board", true, "Board") }));
        machine.SetActive(true);
        // Each reference is swapped for the component found under the machine, because the
        // assertions must look at the copies that are actually running. includeInactive is true
        // because the pieces stay inactive until the spawner shows them, and wing and beak are
        // expected in the order they were parented.
        bird = machine.GetComponentsInChildren<AnimationController>()[0];
        wing = machine.GetComponentsInChildren<JigsawElement>(true)[0];
        beak = machine.GetComponentsInChildren<JigsawElement>(true)[1];
        Engine.Step();
        // Once a piece is placed it is hidden and its slot shows wing_blue on the bird.
        Drop(wing);
        Assert.False(wing.gameObject.activeSelf);
        Assert.Equal("wing_blue", Shown(bird, "wing"));
        // The attachment is cleared by hand and idle is replayed to prove the jigsaw keeps the
        // placed attachment shown after the animation changes.
        bird.GetComponent<SkeletonAnimation>().Skeleton.SetAttachment("wing", null);
        bird.Play("idle");
        Assert.Equal("wing_blue", Shown(bird, "wing"));
        Drop(beak);
        Assert.True(beak.Locked);
        // With both pieces placed, the bird plays its complete animation (bird_happy) within 0.3
        // s.
        Engine.Run(0.3f);
        Assert.Equal("bird_happy", Playing(bird));
    }

    [Fact]
    public void JigsawPieceDroppedAwayFromItsTargetHopsHomeInOneSecond()
    {
        var piece = Piece<JigsawElement>(5);
        Jigsaw(null, piece).gameObject.SetActive(true);
        Engine.Step();
        Vector3 home = piece.transform.position;
        // The target is at x = 5, so releasing at (0, 2) is about 5 units away, far outside 0.5,
        // and the piece must stay unlocked.
        Child.Drag(home, new Vector3(0, 2));
        Assert.False(piece.Locked);
        // After 0.5 s the piece is still more than 1 unit from home, so it moves over time rather
        // than jumping. By 1.1 s in all, it rests exactly at home.
        Engine.Run(0.5f);
        Assert.True(Vector3.Distance(home, piece.transform.position) > 1);
        Engine.Run(0.6f);
        Assert.Equal(home, piece.transform.position);
    }

    // With one spawn point, a placed piece frees it for the next piece, and the board completes.
    [Fact]
    public void PlacedPieceFreesItsSpawnPointForTheNext()
    {
        JigsawElement[] pieces = { Piece<JigsawElement>(2), Piece<JigsawElement>(5) };
        var jigsaw = Jigsaw(null, pieces);
        // Replacing the spawn points with a single point means only one piece can be out at a
        // time, which Array.Find relies on to pick the visible one.
        Scene.Set(jigsaw.GetComponent<InventorySpawner>(), "spawnPoints", new[] { Scene.Make("Spawn", null, -4, -3).transform });
        jigsaw.gameObject.SetActive(true);
        Engine.Step();
        JigsawElement first = Array.Find(pieces, piece => piece.gameObject.activeSelf);
        Drop(first);
        JigsawElement next = Array.Find(pieces, piece => piece.gameObject.activeSelf);
        // Placing the first piece must free the point so the second piece is shown unlocked.
        // Placing that one as well disables the jigsaw, which is how completion is seen without an
        // animal.
        Assert.True(first.Locked && next != null && !next.Locked);
        Drop(next);
        Assert.False(jigsaw.enabled);
    }

    [Fact]
    public void OrderedJigsawLocksOnlyTheCurrentPiece()
    {
        JigsawElement[] pieces = { Piece<OrderedJigsawElement>(2), Piece<OrderedJigsawElement>(5) };
        var jigsaw = Jigsaw(null, pieces);
        // Every piece is given the same OrderedJigsawSpawner, and Current names the piece that may
        // lock. Which piece comes first is not fixed, so second is taken as whichever piece is not
        // first.
        var order = Scene.Add<OrderedJigsawSpawner>(jigsaw.gameObject, "jigsaw", jigsaw, "spawner", jigsaw.GetComponent<InventorySpawner>());
        foreach (JigsawElement piece in pieces)
            Scene.Set(piece, "order", order);
        jigsaw.gameObject.SetActive(true);
        Engine.Step();
        JigsawElement first = order.Current, second = first == pieces[0] ? pieces[1] : pieces[0];
        // Dropping the other piece exactly on its own target must still leave it unlocked while it
        // is not Current.
        Drop(second);
        Assert.False(second.Locked);
        Drop(first);
        Assert.True(first.Locked);
        Assert.Same(second, order.Current);
        // Current has moved to the second piece, and after 0.5 s a drop on target locks it.
        Engine.Run(0.5f);
        Drop(second);
        Assert.True(second.Locked);
    }

    [Fact]
    public void PandaCheersEachPlacedPieceAndCompletesBoardOne()
    {
        // Scene.Build makes the whole panda board. The 3 s run and the tap at (-4, 0) come before
        // the pieces can be dragged.
        Scene scene = Scene.Build();
        Engine.Run(3f);
        Child.Tap(new Vector3(-4, 0));
        Engine.Step();
        Drop(scene.Pieces[0]);
        // Each placed piece cheers the panda with "panda happy", and it returns to "panda" after 1
        // s. The last piece instead shows "panda chocomilk", and the completion event comes only
        // about 1 s later. The state machine then reaches the Main Menu state.
        Assert.Equal("panda happy", scene.Panda.sprite.name);
        Engine.Run(1f);
        Assert.Equal("panda", scene.Panda.sprite.name);
        Drop(scene.Pieces[1]);
        Assert.Equal("panda chocomilk", scene.Panda.sprite.name);
        Assert.Equal(0, completed);
        Engine.Run(1f);
        Assert.Equal(1, completed);
        Assert.Equal("State: Main Menu", scene.StateMachine.GetNodeType.name);
    }

    [Fact]
    public void LionAndTigerCheerWhileTheLionIsDraggedThenHugTwentyFrames()
    {
        var piece = Piece<JigsawElement>(2);
        var jigsaw = Jigsaw(null, piece);
        GameObject board = jigsaw.gameObject, hearth = Scene.Make("Hearth"), hug = Scene.Make("Hug");
        var lion = Scene.Add<SpriteRenderer>(Scene.Make("Lion"));
        var tiger = Scene.Add<SpriteRenderer>(Scene.Make("Tiger"));
        lion.gameObject.SetActive(true);
        tiger.gameObject.SetActive(true);
        // The lion's draggable is the piece's own Draggable, so holding the piece is what makes
        // both animals cheer.
        Scene.Add<Gameboard12Controller>(board, "lionSprites", new[] { Scene.Sprite("lion"), Scene.Sprite("lion happy") },
            "tigerSprites", new[] { Scene.Sprite("tiger"), Scene.Sprite("tiger happy") }, "gameBoardJigsaw", jigsaw,
            "lion", lion, "tiger", tiger, "tigerAndLion", Scene.Add<SpriteRenderer>(hug), "hearth", hearth,
            "gameboardFunctions", Scene.Add<GeneralGameboardFunctions>(board), "lionDraggable", piece.GetComponent<Draggable>(),
            "completeAnimDelay", 0.1f, "completeAnimSprites", new[] { Scene.Sprite("hug"), Scene.Sprite("hug 2") });
        board.SetActive(true);
        Engine.Step();
        Hold(piece.transform.position);
        Assert.Equal("lion happy", lion.sprite.name);
        Assert.Equal("tiger happy", tiger.sprite.name);
        Lift();
        Assert.Equal("lion", lion.sprite.name);
        Assert.Equal("tiger", tiger.sprite.name);
        // Placing the only piece hides lion and tiger and shows the hug and the hearth. Completion
        // is raised after 1.5 s but no later than 2.7 s.
        Drop(piece);
        Assert.True(hug.activeSelf && hearth.activeSelf);
        Assert.False(lion.gameObject.activeSelf || tiger.gameObject.activeSelf);
        Engine.Run(1.5f);
        Assert.Equal(0, completed);
        Engine.Run(1.2f);
        Assert.Equal(1, completed);
    }

    [Fact]
    public void DragonIsHungryWhileAPieceIsDraggedAndCompletes()
    {
        var piece = Piece<JigsawElement>(2);
        var jigsaw = Jigsaw(null, piece);
        GameObject board = jigsaw.gameObject, animated = Scene.Make("Dragon Spine");
        var dragon = Scene.Add<SpriteRenderer>(Scene.Make("Dragon"));
        dragon.gameObject.SetActive(true);
        // The dragon turns hungry while any Draggable in dragElements is held. On completion the
        // plain sprite is hidden, the Spine dragon object is shown and roar is played. The
        // completion event comes after the delay of 1.
        Scene.Add<Gameboard16Controller>(board, "dragonSprites", new[] { Scene.Sprite("dragon"), Scene.Sprite("dragon hungry") },
            "dragonWithSkeleton", animated, "gameBoardJigsaw", jigsaw, "spriteToChange", dragon,
            "gameboardFunctions", Scene.Add<GeneralGameboardFunctions>(board), "dragElements", new[] { piece.GetComponent<Draggable>() },
            "delay", 1, "completeAudio", Scene.Sound("roar"));
        board.SetActive(true);
        Engine.Step();
        Hold(piece.transform.position);
        Assert.Equal("dragon hungry", dragon.sprite.name);
        Lift();
        Assert.Equal("dragon", dragon.sprite.name);
        Drop(piece);
        Assert.False(dragon.gameObject.activeSelf);
        Assert.True(animated.activeSelf && Logged("Playing roar"));
        Assert.Equal(0, completed);
        Engine.Run(1f);
        Assert.Equal(1, completed);
    }

    [Fact]
    public void MemoryClosesMismatchesLocksPairsAndCompletes()
    {
        // Cards sit at x = 3i - 5, which is -5, -2, 1 and 4. Their id is i % 2, so cards 0 and 2
        // match each other and so do cards 1 and 3.
        var cards = new MemoryElement[4];
        for (int i = 0; i < 4; i++)
        {
            var card = Scene.Make("Card", null, 3 * i - 5, 0);
            cards[i] = Scene.Add<MemoryElement>(card, "id", i % 2, "button", Scene.Add<Utils.Button>(card, "tapArea", Scene.Area(card)));
            card.SetActive(true);
        }
        var board = Scene.Make("Memory");
        var memory = Scene.Add<Memory>(board, "inventory", Scene.Add<Inventory>(board, "items", new List<InventoryItem>(cards), "dissableOnStart", false));
        bool done = false;
        memory.onMemoryCompleteEvent += () => done = true;
        board.SetActive(true);
        Action<int> turn = i => Child.Tap(cards[i].transform.position);
        // Cards 0 then 1 differ, so both close again. Cards 0 then 2 match, so both lock and stay
        // open. Cards 1 then 3 finish the last pair and fire onMemoryCompleteEvent.
        turn(0);
        Assert.True(cards[0].IsOpen);
        turn(1);
        Assert.False(cards[0].IsOpen || cards[1].IsOpen);
        turn(0);
        turn(2);
        Assert.True(cards[0].IsLocked && cards[2].IsLocked && cards[2].IsOpen);
        Assert.False(done);
        turn(1);
        turn(3);
        Assert.True(done);
    }

    [Fact]
    public void TapBoardPlaysAnActionEachRoundAndIgnoresLaterTaps()
    {
        var seal = Scene.Animated("Seal", null, "jump", "seal_jump", false, "spin", "seal_spin", false);
        seal.gameObject.SetActive(true);
        var area = Scene.Make("Tap Area");
        // With tapsRequired 2 and roundsRequired 2, taps 1 and 2 play jump and taps 3 and 4 play
        // spin. Taps 5 and 6 come after the last round.
        Scene.Add<GameboardManager>(area, "tapArea", Scene.Area(area, 4), "tapsRequired", 2, "roundsRequired", 2,
            "actionAnimations", new[] { "jump", "spin" }, "controller", seal);
        area.SetActive(true);
        Child.Tap(Vector3.zero);
        Assert.Null(Playing(seal));
        Child.Tap(Vector3.zero);
        Assert.Equal("seal_jump", Playing(seal));
        Child.Tap(Vector3.zero);
        Child.Tap(Vector3.zero);
        var state = seal.GetComponent<SkeletonAnimation>().state;
        var spin = state.GetCurrent(0);
        Assert.Equal("seal_spin", spin.Animation.Name);
        // The later taps must leave the same track entry playing and log no exception, so a
        // finished board ignores taps instead of starting another action.
        Child.Tap(Vector3.zero);
        Child.Tap(Vector3.zero);
        Assert.Same(spin, state.GetCurrent(0));
        Assert.False(Logged("Exception"));
    }

    [Fact]
    public void PearlFinderShowsPicksCountsRoundsAndCompletes()
    {
        var crab = Scene.Animated("Crab", null, "shrug", "crab_shrug", false, "clap", "crab_clap", false, "dance", "crab_dance", false);
        var slots = Slots(crab, "oyster0", "oyster0 open0 6_Open_Oyster_Pearl", "oyster1", "oyster1 open1 6_Open_Oyster_Pearl",
            "oyster2", "oyster2 open2 6_Open_Oyster_Pearl");
        crab.gameObject.SetActive(true);
        var game = Scene.Make("Pearl Finder");
        // The crab shrugs for a wrong oyster and claps on a right one. After roundsRequired 2
        // rounds it dances once completeDelay 1 s has passed. minObjects 0 and maxObjects 3 cover
        // all three oysters.
        var finder = Scene.Add<OysterPearlFinder>(game, "controller", crab, "actionAnimations", new[] { "shrug", "shrug" }, "roundsRequired", 2,
            "slotChanger", slots, "completeDelay", 1f, "completeAnimation", "dance", "playOnFail", "clap", "minObjects", 0, "maxObjects", 3);
        var oysters = new OysterElement[3];
        for (int i = 0; i < 3; i++)
        {
            var oyster = Scene.Make("Oyster", null, 3 * i - 3, 0);
            oysters[i] = Scene.Add<OysterElement>(oyster, "tapArea", Scene.Area(oyster), "oysterPearlFinder", finder, "tapID", i,
                "slotKey", "oyster" + i, "attachmentKey", "open" + i);
            oyster.SetActive(true);
        }
        Scene.Set(finder, "oysterElements", oysters).gameObject.SetActive(true);
        Engine.Step();
        for (int round = 0; round < 2; round++)
        {
            // The right oyster is read from the private currentRoundAnswer, and wrong is the next
            // index, wrapping around. For example, answer 2 gives wrong 0.
            int answer = Field<int>(finder, "currentRoundAnswer"), wrong = (answer + 1) % 3;
            Child.Tap(oysters[wrong].transform.position);
            Assert.Equal("open" + wrong, Shown(crab, "oyster" + wrong));
            Assert.Equal("crab_shrug", Playing(crab));
            Child.Tap(oysters[answer].transform.position);
            Assert.Equal("6_Open_Oyster_Pearl", Shown(crab, "oyster" + answer));
            Assert.Equal("crab_clap", Playing(crab));
            // The right tap hides the wrongly opened oyster. After 1 s in the first round it is
            // shown again and its slot is reset to the closed attachment ("oyster" + i). After the
            // last round it stays hidden and open, and the crab dances.
            Assert.False(oysters[wrong].gameObject.activeSelf);
            Engine.Run(1f);
            Assert.Equal(round == 0, oysters[wrong].gameObject.activeSelf);
            Assert.Equal(round == 0 ? "oyster" + wrong : "open" + wrong, Shown(crab, "oyster" + wrong));
        }
        Assert.Equal("crab_dance", Playing(crab));
    }

    [Fact]
    public void TapRaisesGlobalEventsAndAReleaseOutsideStillReleases()
    {
        var button = Scene.Make("Shell");
        Scene.Add<Tap>(button, "tapArea", Scene.Area(button));
        button.SetActive(true);
        var heard = new List<string>();
        Action<TapEvent> tap = evt => heard.Add("tap " + evt.Target.name);
        Action<TapReleasedEvent> release = evt => heard.Add("release " + evt.Target.name);
        GlobalEvents.AddListener(tap);
        GlobalEvents.AddListener(release);
        // The shell is made without a position, and nothing is heard from the tap at (3, 0). Only
        // the Hold at the origin raises "tap Shell".
        Child.Tap(new Vector3(3, 0));
        Hold(Vector3.zero);
        // Moving the held touch away to (3, 0) must not release. The release event comes only on
        // Lift, even though the finger was outside the shell by then.
        Hold(new Vector3(3, 0));
        Assert.Equal(new[] { "tap Shell" }, heard);
        Lift();
        Assert.Equal(new[] { "tap Shell", "release Shell" }, heard);
    }

    [Fact]
    public void SwipeBoardCountsOnlySwipesMadeWithTheDragItem()
    {
        var whale = Scene.Animated("Whale", null, "splash", "whale_splash", false);
        whale.gameObject.SetActive(true);
        GameObject brush = Scene.Make("Brush", null, -2, 0), area = Scene.Make("Swipe Area");
        var item = Scene.Add<Draggable>(brush, "tapArea", Scene.Area(brush));
        brush.SetActive(true);
        Scene.Add<SwipeCondition>(area, "tapArea", Scene.Area(area, 6), "swipesToComplete", 2, "roundsRequired", 1,
            "animationController", whale, "actionAnimations", new[] { "splash" }, "swipeDragItem", item);
        area.SetActive(true);
        // A swipe across the area without the brush does not count. The brush starts at x = -2 and
        // is dragged to 0 and then to 2. The splash plays only after that second brush swipe,
        // which reaches swipesToComplete 2.
        Child.Drag(new Vector3(0, 2), new Vector3(2, 2));
        Child.Drag(brush.transform.position, new Vector3(0, 0));
        Assert.Null(Playing(whale));
        Child.Drag(brush.transform.position, new Vector3(2, 0));
        Assert.Equal("whale_splash", Playing(whale));
    }

    [Fact]
    public void WhaleIntroOpensDirtSpotsAndCleaningAllCompletes()
    {
        var whale = Scene.Animated("Whale", null, "intro", "whale_intro", false, "idle", "whale_idle", true, "happy", "whale_happy", false);
        // The whale's intro is one-shot, and IntroCompleted is sent when it stops. The spots
        // therefore stay hidden through 1.2 s of intro and appear only once idle replaces it,
        // together with the wet sponge, while the plain sponge is hidden.
        Scene.Add<SendEventOnStop>(whale.transform.Find("intro").gameObject, "event", "IntroCompleted");
        var slots = Slots(whale, "dirt0", "clean0", "dirt1", "clean1");
        var spots = new DirtSpot[2];
        for (int i = 0; i < 2; i++)
        {
            var spot = Scene.Make("Dirt", null, 4 * i - 2, 0);
            spots[i] = Scene.Add<DirtSpot>(spot, "tapArea", Scene.Area(spot, 2), "spineSlot", "dirt" + i, "spineAttachment", "clean" + i, "swipesRequired", 1);
        }
        GameObject sponge = Scene.Make("Sponge"), wet = Scene.Make("Draggable Sponge"), game = Scene.Make("Whale Game");
        sponge.SetActive(true);
        Scene.Add<SwipeConditionWhale>(game, "localEvent", whale.GetComponent<LocalEvents>(), "animationController", whale,
            "dirtSpots", new List<DirtSpot>(spots), "slotChanger", slots, "completeAnimation", "happy", "delay", 1, "sponge", sponge, "draggableSponge", wet);
        whale.gameObject.SetActive(true);
        game.SetActive(true);
        whale.Play("intro");
        Engine.Run(1.2f);
        Assert.False(spots[0].gameObject.activeSelf);
        whale.Play("idle");
        Assert.True(spots[0].gameObject.activeSelf && spots[1].gameObject.activeSelf && wet.activeSelf);
        Assert.False(sponge.activeSelf);
        // Slot dirt0 has only the attachment clean0, so asking for "clen0" must log "Invalid Slot
        // or Attachment".
        slots.ActivateSlot("dirt0", "clen0", whale);
        Assert.True(Logged("Invalid Slot or Attachment"));
        for (int i = 0; i < 2; i++)
        {
            Vector3 at = spots[i].transform.position;
            // Each drag crosses 1.6 units over a spot's area, one swipe with swipesRequired 1.
            // That hides the spot and shows its clean attachment. The happy animation waits for
            // the delay of 1 after the last spot.
            Child.Drag(at + Vector3.left * 0.8f, at + Vector3.right * 0.8f);
            Assert.False(spots[i].gameObject.activeSelf);
            Assert.Equal("clean" + i, Shown(whale, "dirt" + i));
        }
        Assert.Equal("whale_idle", Playing(whale));
        Engine.Run(1f);
        Assert.Equal("whale_happy", Playing(whale));
    }

    /// <summary>
    /// Counts each OnSwipeComplete call, after running the base class's handling, so the test can
    /// see how many swipes were recognised.
    /// </summary>
    private class Crab : CrabDistanceSwipe
    {
        public int Swipes;

        protected override void OnSwipeComplete()
        {
            base.OnSwipeComplete();
            Swipes++;
        }
    }

    [Fact]
    public void CrabSwipesOncePerTouchMeasuredFromThatTouch()
    {
        var sand = Scene.Make("Sand");
        Crab crab = Scene.Add<Crab>(sand, "tapArea", Scene.Area(sand, 8));
        sand.SetActive(true);
        // A 4-unit drag counts one swipe. The next touch starts where the first ended and moves
        // only 0.5, so measured from its own start it must add nothing.
        Child.Drag(new Vector3(-2, 0), new Vector3(2, 0));
        Assert.Equal(1, crab.Swipes);
        Child.Drag(new Vector3(2, 0), new Vector3(1.5f, 0));
        Assert.Equal(1, crab.Swipes);
    }

    [Fact]
    public void ChestBoardTakesTappedKeysThenDraggedKeysAndOpens()
    {
        var chest = Scene.Animated("Chest", null, "shake", "chest_shake", false, "turn", "chest_turn", false, "open", "chest_open", false);
        chest.transform.position = new Vector3(5, 0, 0);
        Collider2D lid = Scene.Area(chest.gameObject), plank = Scene.Area(Scene.Make("Plank"));
        lid.enabled = plank.enabled = false;
        chest.gameObject.SetActive(true);
        var tapKeys = new TapKey[2];
        var keys = new DraggableKey[2];
        var holders = new Collider2D[2];
        var containers = new SpriteRenderer[2];
        for (int i = 0; i < 2; i++)
        {
            // Tap keys sit at x = -6 and -4 with y = 3, and the draggable keys below them at y =
            // -3. Key holder colliders start disabled, and so do the lid and plank.
            GameObject tapKey = Scene.Make("Tap Key", null, 2 * i - 6, 3), key = Scene.Make("Key", null, 2 * i - 6, -3);
            tapKeys[i] = Scene.Add<TapKey>(tapKey, "tapArea", Scene.Area(tapKey));
            holders[i] = Scene.Area(key);
            holders[i].enabled = false;
            keys[i] = Scene.Add<DraggableKey>(key, "tapArea", holders[i], "chestTransform", chest.transform);
            containers[i] = Scene.Add<SpriteRenderer>(key);
            tapKey.SetActive(true);
            key.SetActive(true);
        }
        GameObject weed = Scene.Make("Seaweed", null, 0, -3), board = Scene.Make("Board");
        var spot = Scene.Add<SpotChecker>(weed, "rangeTillRemoved", 1, "myDraggable", Scene.Add<Draggable>(weed, "tapArea", Scene.Area(weed)));
        weed.SetActive(true);
        Scene.Add<Gameboard16>(board, "chestCollider", lid, "animationController", chest, "keySprite", Scene.Sprite("key"), "delay", 1,
            "chestAnimationKeys", new[] { "shake", "turn", "open" }, "tapKeys", new List<TapKey>(tapKeys), "draggableContainerKeys", new List<DraggableKey>(keys),
            "spotCheckers", new List<SpotChecker> { spot }, "plankColliders", new[] { plank }, "keyContainers", containers,
            "keyContainerColliders", holders);
        board.SetActive(true);
        // The first tapped key fills container 0 and hides its tap key, but the plank turns on
        // only once both keys are taken.
        Child.Tap(tapKeys[0].transform.position);
        Assert.Equal("key", containers[0].sprite.name);
        Assert.False(tapKeys[0].gameObject.activeSelf || plank.enabled);
        Child.Tap(tapKeys[1].transform.position);
        Assert.Equal("key", containers[1].sprite.name);
        Assert.True(plank.enabled);
        Assert.False(holders[0].enabled || lid.enabled);
        Vector3 home = keys[0].transform.position;
        // With its collider still off, a key dragged to (-5, -2) ends back at home.
        Child.Drag(home, new Vector3(-5, -2));
        Assert.Equal(home, keys[0].transform.position);
        // Moving the seaweed 3 units from (0, -3), beyond rangeTillRemoved 1, turns on the key
        // holders and the chest lid.
        Child.Drag(weed.transform.position, new Vector3(0, 0));
        Assert.True(holders[0].enabled && holders[1].enabled && lid.enabled);
        Child.Drag(keys[0].transform.position, chest.transform.position);
        Assert.False(keys[0].gameObject.activeSelf);
        Assert.Equal("chest_shake", Playing(chest));
        // Dragging the already moved seaweed again must not log an exception. Keys then play
        // shake, then turn, and open follows 1 s later.
        Child.Drag(weed.transform.position, new Vector3(0, 1));
        Assert.DoesNotContain(Log, line => line.StartsWith("Exception"));
        Child.Drag(keys[1].transform.position, chest.transform.position);
        Assert.Equal("chest_turn", Playing(chest));
        Engine.Run(1f);
        Assert.Equal("chest_open", Playing(chest));
    }

    [Fact]
    public void TrashDraggedOutOfBoundsIsReportedAndAllOutCompletes()
    {
        var turtle = Scene.Animated("Turtle", null, "free", "turtle_swim", false);
        turtle.gameObject.SetActive(true);
        var trash = new DraggableOutOfBounds[2];
        for (int i = 0; i < 2; i++)
        {
            var bag = Scene.Make("Trash", null, 2 * i, 0);
            // Bounds span x from -5 to 5 and y from -4 to 4. The first bag goes to x = 7 and the
            // second to y = -4.5, each past one edge.
            trash[i] = Scene.Add<DraggableOutOfBounds>(bag, "tapArea", Scene.Area(bag), "boundsTopRight", new Vector2(5, 4),
                "boundsBottomLeft", new Vector2(-5, -4), "goOutOfScreen", true);
            bag.SetActive(true);
        }
        var board = Scene.Make("Board");
        Scene.Add<GameBoard13CompletionChecker>(board, "animationController", turtle, "completionAnimation", "free",
            "draggableOutOfBounds", new List<DraggableOutOfBounds>(trash));
        board.SetActive(true);
        Child.Drag(trash[0].transform.position, new Vector3(7, 0));
        // A bag left out of bounds stops dragging and has its collider disabled. The turtle's free
        // animation waits until every bag is out.
        Assert.False(trash[0].IsDragging || trash[0].GetComponent<Collider2D>().enabled);
        Assert.Null(Playing(turtle));
        Child.Drag(trash[1].transform.position, new Vector3(2, -4.5f));
        Assert.Equal("turtle_swim", Playing(turtle));
    }

    [Fact]
    public void BoardCompletesOnceEveryWatchedObjectIsActive()
    {
        GameObject[] stars = { Scene.Make("Star"), Scene.Make("Star") };
        var board = Scene.Make("Board");
        Scene.Add<CheckForObjectsActivated>(board, "objects", new List<GameObject>(stars), "gameboardFunctions", Scene.Add<GeneralGameboardFunctions>(board),
            "completionDelay", 1, "soundOnComplete", Scene.Sound("cheer"));
        board.SetActive(true);
        // With only one star active, nothing completes even after 1.5 s. Once the second star is
        // active, cheer plays within one step, and the completion event follows after
        // completionDelay 1.
        stars[0].SetActive(true);
        Engine.Run(1.5f);
        Assert.Equal(0, completed);
        stars[1].SetActive(true);
        Engine.Step();
        Assert.True(Logged("Playing cheer"));
        Assert.Equal(0, completed);
        Engine.Run(1.1f);
        Assert.Equal(1, completed);
    }

    [Fact]
    public void CompletionPlaysOnceEveryControllerHasFinished()
    {
        var fish = Scene.Animated("Fish", null, "swim", "fish_swim", false, "rest", "fish_rest", false);
        var star = Scene.Animated("Star", null, "glow", "star_glow", false);
        var reef = Scene.Animated("Reef", null, "party", "reef_party", false);
        // The fish sends Finished when swim stops and the star when glow starts, so the star
        // counts as soon as it plays. The fish counts only when rest replaces swim.
        Scene.Add<SendEventOnStop>(fish.transform.Find("swim").gameObject, "event", "Finished");
        Scene.Add<SendEventOnStart>(star.transform.Find("glow").gameObject, "event", "Finished");
        foreach (AnimationController controller in new[] { fish, star, reef })
            controller.gameObject.SetActive(true);
        var board = Scene.Make("Board");
        Scene.Add<MultiSkeletonEventChecker>(board, "animationControllers", new List<AnimationController> { fish, star },
            "localEvent", new List<LocalEvents> { fish.GetComponent<LocalEvents>(), star.GetComponent<LocalEvents>() },
            "completionAnimController", reef, "delay", 1, "completionAnim", "party");
        board.SetActive(true);
        Engine.Step();
        star.Play("glow");
        fish.Play("swim");
        Engine.Run(1.5f);
        Assert.Null(Playing(reef));
        // The party must start only 1 s after the last Finished: not at 0.8 s, but by 1.1 s.
        fish.Play("rest");
        Engine.Run(0.8f);
        Assert.Null(Playing(reef));
        Engine.Run(0.3f);
        Assert.Equal("reef_party", Playing(reef));
    }

    [Fact]
    public void IntroActivatesObjectsAndSendsPiecesThere()
    {
        var intro = Scene.Animated("Intro", null, "intro", "intro", false, "idle", "idle", true);
        Scene.Add<SendEventOnStop>(intro.transform.Find("intro").gameObject, "event", "IntroCompleted");
        intro.gameObject.SetActive(true);
        GameObject nest = Scene.Make("Nest", null, 3, 2), board = Scene.Make("Board");
        var egg = Piece<JigsawElement>(-6);
        egg.gameObject.SetActive(true);
        // When IntroCompleted arrives on switching to idle, the nest is activated. Within 1.1 s
        // the egg has moved to the nest's position, although its own target is at x = -6.
        Scene.Add<ObjectActivator>(board, "ActivateSendEvent", intro.GetComponent<LocalEvents>(), "objectsToActivate", new[] { nest },
            "elements", new[] { egg });
        board.SetActive(true);
        intro.Play("intro");
        Engine.Run(1.2f);
        Assert.False(nest.activeSelf);
        intro.Play("idle");
        Assert.True(nest.activeSelf);
        Engine.Run(1.1f);
        Assert.Equal(nest.transform.position, egg.transform.position);
    }

    [Fact]
    public void StackedDraggablesArePickedUpOneAtATimeUnlessAllowedTogether()
    {
        // Both pieces are made without a position, so one touch covers both areas.
        var pieces = new Draggable[2];
        for (int i = 0; i < 2; i++)
        {
            var piece = Scene.Make("Stacked");
            pieces[i] = Scene.Add<Draggable>(piece, "tapArea", Scene.Area(piece));
            pieces[i].CanDragMultiple = false;
            piece.SetActive(true);
        }
        Hold(Vector3.zero);
        // With CanDragMultiple false on both, exactly one of them is picked up (exclusive or).
        // With it true on both, the same touch picks up both.
        Assert.True(pieces[0].IsDragging ^ pieces[1].IsDragging);
        Lift();
        pieces[0].CanDragMultiple = pieces[1].CanDragMultiple = true;
        Hold(Vector3.zero);
        Assert.True(pieces[0].IsDragging && pieces[1].IsDragging);
        Lift();
    }
}

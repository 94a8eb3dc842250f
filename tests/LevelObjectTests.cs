using BansheeGz.BGSpline.Curve;
using DuloGames.UI;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelObjectTests
{
    /// <summary>
    /// Parent is set before the position, so position is in world coordinates. The box is a trigger
    /// unless told otherwise.
    /// </summary>
    static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger = true, string tag = null, Transform parent = null)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        go.transform.SetParent(parent, false);
        go.transform.position = position;
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    static BGCurve Curve(GameObject go, params Vector3[] points)
    {
        var curve = go.AddComponent<BGCurve>();
        var list = new BGCurvePoint[points.Length];
        // True: the given points are world positions.
        for (int i = 0; i < points.Length; i++) list[i] = new BGCurvePoint(curve, points[i], true);
        curve.Points = list;
        return curve;
    }

    // A platform (child 0 of a root holding the curve it follows) whose solid top is at floor level, with a sensor above it.
    static GameObject Lift(float x, float top)
    {
        var root = new GameObject("Lift");
        // The platform is 0.5 thick, so its center at y -0.25 puts its top face at y 0. At the
        // curve's upper end the center is at top - 0.25, with the face at top. Example: Lift(6, 5)
        // rides the center from -0.25 to 4.75.
        Curve(root, new Vector3(x, -0.25f, 0), new Vector3(x, top - 0.25f, 0));
        Platform("Platform", new Vector3(x, -0.25f, 0), root.transform);
        return root;
    }

    static GameObject Platform(string name, Vector3 position, Transform parent = null)
    {
        // Solid 2 x 0.5 x 2 slab. Its sensor, centred 1 above and 1.5 tall, spans 0.25 to 1.75
        // over the slab's center: from the top face up through whatever stands on it.
        var platform = Box(name, position, new Vector3(2, 0.5f, 2), false, null, parent);
        var sensor = platform.AddComponent<BoxCollider>();
        sensor.isTrigger = true;
        sensor.center = new Vector3(0, 1, 0);
        sensor.size = new Vector3(2, 1.5f, 2);
        return platform;
    }

    static void Walk(KeyCode key, int frames)
    {
        Host.Hold(key);
        Host.Frames(frames);
        Host.Release(key);
        // Five idle frames after release, so the hero has stopped.
        Host.Frames(5);
    }

    static float Y(Component c) => c.transform.position.y;
    static float X(Component c) => c.transform.position.x;

    // E1: interacting switches the elevator on; stepping on its floor starts it; the platform rides the hero up the curve and returns.
    [Fact]
    public void ElevatorSwitchedOnCarriesTheHeroUpAndBack()
    {
        Level.Start();
        // Same ID 3 as the elevator. The button is around x 0, where the hero starts, so E works
        // without walking.
        Box("Button", new Vector3(0, 1, 0), new Vector3(2, 2, 2), true, "InteractiveTrigger").AddComponent<Trigger>().ID = 3;
        var root = Lift(6, 5);
        var elevator = root.AddComponent<Elevator>();
        elevator.ID = 3;
        var platform = root.transform.GetChild(0);
        platform.gameObject.AddComponent<ElevatorFloor>();
        // Output to Console.Error is discarded from here on.
        System.Console.SetError(System.IO.TextWriter.Null);
        Host.Frames(30);
        var hero = Object.FindObjectOfType<PlayerManager>().ada;

        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.True(elevator.on);
        Walk(KeyCode.D, 50);
        // Walking onto the platform at x 6 makes the hero its child.
        Assert.Same(platform, hero.transform.parent);
        Host.Seconds(2);
        // At the top after 2 s: platform center 4.75, hero standing on its face at 5.
        Assert.Equal(4.75f, Y(platform), 2);
        Assert.Equal(5f, Y(hero), 1);
        Host.Seconds(1.5f);
        // Still at the top 1.5 s later: it waits there before returning.
        Assert.Equal(4.75f, Y(platform), 2);
        Host.Seconds(2.6f);
        // Back down 2.6 s later: center -0.25, hero at floor level 0.
        Assert.Equal(-0.25f, Y(platform), 2);
        Assert.Equal(0f, Y(hero), 1);
    }

    // E1: a FungiElevator's floor starts nothing before it is switched on; once on, a ping-pong one goes up and down
    // without waiting, its animation's time following the ride.
    [Fact]
    public void FungiElevatorStartsOnlyWhenOnAndAnimatesItsRide()
    {
        var hero = Scene.Level().nature;
        Box("Button", new Vector3(0, 1, 0), new Vector3(2, 2, 2), true, "InteractiveTrigger").AddComponent<Trigger>().ID = 3;
        var root = Lift(6, 3);
        var clip = Level.Child(root, "Mushroom").AddComponent<Animation>().AddState("FungiMoveUp");
        var lift = root.AddComponent<FungiElevator>();
        lift.ID = 3;
        lift.pingPong = true;
        var platform = root.transform.GetChild(0);
        platform.gameObject.AddComponent<FungiElevatorFloor>();
        Host.Frame();
        // Speed 0: the clip is not played on its own; its time is set from the ride.
        Assert.Equal(0f, clip.speed);

        Walk(KeyCode.D, 50);
        Host.Seconds(1);
        // Not switched on yet: still at the bottom a second after the hero stepped on.
        Assert.Equal(-0.25f, Y(platform), 2);
        // Back to the button at x 0, E, then back onto the floor.
        Walk(KeyCode.A, 50);
        Host.Press(KeyCode.E);
        Host.Frame();
        Walk(KeyCode.D, 50);
        Host.Seconds(1.5f);
        Assert.InRange(lift.distance, 0.85f, 0.95f);
        Assert.Equal(lift.distance, clip.time);
        // Distance is the fraction of the 3-unit rise: for example 0.9 puts the center at -0.25 +
        // 2.7 = 2.45.
        Assert.Equal(-0.25f + 3 * lift.distance, Y(platform), 3);
        Host.Seconds(2);
        // Two seconds later it is low on its way down, and a second after that it is going up
        // again, with no wait at either end.
        Assert.InRange(lift.distance, 0.05f, 0.2f);
        Host.Seconds(1);
        Assert.InRange(lift.distance, 0.3f, 0.45f);
        Assert.Equal(lift.distance, clip.time);
    }

    // E2: a falling platform falls after the hero has stood on it for its time; the fall clip's events (host's part)
    // take its floor away, with its sound, and the hero drops.
    [Fact]
    public void FallingPlatformDropsTheHeroAfterItsTime()
    {
        var hero = Scene.Level().nature;
        var sound = new GameObject("Platforms").AddComponent<AudioSource>();
        // The platform is a child of the object with the AudioSource, and that sound is what the
        // fall plays. Its top face is at y 3.
        var platform = Platform("Platform", new Vector3(6, 2.75f, 0), sound.transform);
        var animator = platform.AddComponent<Animator>();
        platform.AddComponent<PlatformFall>().time = 1;
        Host.Frame();
        hero.transform.position = new Vector3(6, 3, 0);
        Host.Seconds(0.9f);
        Assert.False(animator.GetBool("fall"));
        Host.Seconds(0.2f);
        Assert.True(animator.GetBool("fall"));
        // The fall animation alone does not drop her; the floor goes only with the clip's event
        // below.
        Assert.Equal(3f, Y(hero), 1);

        // Called directly, as the fall clip's event would call it.
        platform.GetComponent<PlatformFall>().RemoveCollider();
        Host.Seconds(1);
        Assert.True(sound.isPlaying);
        Assert.Equal(0f, Y(hero), 1);
    }

    // E2: a destructing platform is gone after the hero's time on it; a PlatformChildPlayer carries the hero along.
    [Fact]
    public void PlatformsDestructOrCarryTheHero()
    {
        var hero = Scene.Level().nature;
        var doomed = Platform("Doomed", new Vector3(-6, 2.75f, 0));
        // Top face at y 3 at x -6, where the hero is placed. At time 0.5 it is still there at 0.4
        // s and gone by 0.6 s.
        doomed.AddComponent<PlatformDestruct>().time = 0.5f;
        var raft = Platform("Raft", new Vector3(6, -0.25f, 0));
        raft.AddComponent<PlatformChildPlayer>();
        Host.Frame();
        hero.transform.position = new Vector3(-6, 3, 0);
        Host.Seconds(0.4f);
        Assert.True(doomed);
        Host.Seconds(0.2f);
        Assert.False(doomed);
        Host.Seconds(1);
        Assert.Equal(0f, Y(hero), 1);

        hero.transform.position = new Vector3(6, 0, 0);
        // The raft's top is at y 0, and standing on it makes the hero its child.
        Host.Frames(3);
        Assert.Same(raft.transform, hero.transform.parent);
        raft.transform.position += new Vector3(3, 2, 0);
        Host.Frames(3);
        // As a child she moves with the raft exactly, from (6, 0) by (3, 2) to (9, 2).
        Assert.Equal(new Vector3(9, 2, 0), hero.transform.position);
    }

    // E2: a destructible floor gives way under a path-moving body after its time.
    [Fact]
    public void DestructibleFloorGivesWayUnderAPathMovingBody()
    {
        Scene.Level();
        // Top face at y 3 (center 2.5, 1 tall), under a body placed at y 3.2.
        var floor = Box("Crumbly", new Vector3(20, 2.5f, 0), new Vector3(3, 1, 3), false, "Destructible");
        floor.AddComponent<DestructibleFloor>().destructTime = 1;
        var body = new GameObject("Roller");
        body.transform.position = new Vector3(20, 3.2f, 0);
        body.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
        body.AddComponent<PathMovement>();
        Host.Seconds(0.9f);
        // Still held up 0.9 s in. By 2.4 s the collider is off and the body has fallen to the
        // floor.
        Assert.Equal(3f, Y(body.transform), 1);
        Host.Seconds(1.5f);
        Assert.False(floor.GetComponent<BoxCollider>().enabled);
        Assert.Equal(0f, Y(body.transform), 1);
    }

    // E3: a boost pad pushes the hero after its delay.
    [Fact]
    public void BoostPadPushesTheHeroAfterItsDelay()
    {
        var hero = Scene.Level().nature;
        // The pad covers x 0, where the hero starts, so she stands on it from the first frame.
        var pad = Box("BoostPad", new Vector3(0, 0.25f, 0), new Vector3(2, 0.5f, 2)).AddComponent<BoostPad>();
        pad.activationTime = 0.5f;
        pad.force = 20;
        pad.vectorDir = new Vector3(1, 1, 0);
        Host.Seconds(0.4f);
        Assert.Equal(0f, X(hero), 2);
        Host.Seconds(1);
        // Pushed along (1, 1, 0) with force 20, she ends between x 3 and 4 a second later.
        Assert.InRange(X(hero), 3, 4);
    }

    // E3: a telepad sends the hero to its paired pad (same ID, other type) after its delay; the pair sends her
    // back only once she has stepped off it and on again.
    [Fact]
    public void TelePadSendsTheHeroToItsPairAfterItsDelay()
    {
        var hero = Scene.Level().nature;
        var here = Box("PadA", new Vector3(0, 0.25f, 0), new Vector3(2, 0.5f, 2)).AddComponent<TelePad>();
        var there = Box("PadB", new Vector3(-8, 0, 0), new Vector3(2, 0.5f, 2)).AddComponent<TelePad>();
        var other = Box("PadC", new Vector3(8, 0, 0), new Vector3(2, 0.5f, 2)).AddComponent<TelePad>();
        here.ID = there.ID = 1;
        // PadC has the same type as PadB but ID 2, so it is never the target for PadA.
        there.type = other.type = 1;
        here.activationTime = there.activationTime = 0.5f;
        other.ID = 2;
        Host.Seconds(0.4f);
        Assert.Equal(0f, X(hero), 2);
        Host.Seconds(0.2f);
        // She arrives exactly at PadB's position.
        Assert.Equal(new Vector3(-8, 0, 0), hero.transform.position);
        Host.Seconds(0.6f);
        // Arriving on PadB does not count as stepping on: 0.6 s later she is still there.
        Assert.Equal(new Vector3(-8, 0, 0), hero.transform.position);
        // Off PadB and back on; after PadB's 0.5 s she is returned to PadA at x 0.
        Walk(KeyCode.A, 25);
        Walk(KeyCode.D, 25);
        Host.Seconds(0.6f);
        Assert.Equal(0f, X(hero), 2);
    }

    // E4: a camera trigger holds the camera on its fixed view while the hero is inside.
    [Fact]
    public void CameraTriggerHoldsTheCameraOnItsViewWhileTheHeroIsInside()
    {
        Scene.Level();
        var camera = Object.FindObjectOfType<CameraController>();
        var view = new GameObject("View").transform;
        view.position = new Vector3(10, 6, -8);
        view.rotation = Quaternion.Euler(20, 0, 0);
        Box("CameraZone", new Vector3(10, 1, 0), new Vector3(4, 2, 2)).AddComponent<CameraTrigger>().target = view;
        Walk(KeyCode.D, 80);
        Host.Seconds(2);
        // State 2 holds the camera exactly on the view's position and rotation.
        Assert.Equal(2, camera.state);
        Assert.Equal(view.position, camera.transform.position);
        Assert.Equal(view.rotation, camera.transform.rotation);
        Walk(KeyCode.A, 80);
        // Once outside, it is back to state 1 with no rotation.
        Assert.Equal(1, camera.state);
        Assert.Equal(Quaternion.identity, camera.transform.rotation);
    }

    // E4: a scene trigger freezes the hero, fades the camera mask in and loads its scene when the fade ends.
    [Fact]
    public void SceneTriggerFadesOutAndLoadsItsScene()
    {
        var hero = Scene.Level().nature;
        var mask = Object.FindObjectOfType<ScreenTransitionImageEffect>();
        Box("Exit", new Vector3(4, 1, 0), new Vector3(2, 2, 2)).AddComponent<SceneTrigger>().scene = "Forest";
        Walk(KeyCode.D, 40);
        Assert.False(hero.enabled);
        Assert.Equal(1, Object.FindObjectOfType<CameraController>().maskState);
        // The load waits for the fade; the hero is already disabled and the mask is fading in.
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        Host.Seconds(2.5f);
        Assert.Equal(1f, mask.maskValue);
        Assert.Equal("Forest", SceneManager.GetActiveScene().name);
    }

    // E5: an area trigger makes its ID the active area, shows it and interacts with that ID; the interactive objects
    // know whether their area is active.
    [Fact]
    public void AreaTriggerActivatesItsAreaAndInteractsWithIt()
    {
        Scene.Level();
        var manager = Object.FindObjectOfType<GameManager>();
        var root = Lift(-10, 5);
        var seesaw = root.AddComponent<Seesaw>();
        // The seesaw has no ID set here; it is read only for whether the area made it active.
        seesaw.on = true;
        var io = root.AddComponent<ObjectElevator>();
        io.ID = 4;
        var area = Box("Area4", new Vector3(5, 1, 0), new Vector3(4, 2, 2)).AddComponent<AreaTrigger>();
        area.ID = 4;
        area.AreaID = new GameObject("AreaLabel").AddComponent<Text>();
        Box("Area5", new Vector3(12, 1, 0), new Vector3(4, 2, 2)).AddComponent<AreaTrigger>().ID = 5;
        // 30 frames reach Area4 (x 3 to 7). The 70 frames after that reach Area5 (x 10 to 14),
        // which takes over as the active area.
        Walk(KeyCode.D, 30);
        Assert.Equal(4, manager.activeAreaID);
        Assert.Equal("Area ID: 4", area.AreaID.text);
        Assert.True(seesaw.active);
        // isActive is not public, so it is read by name.
        Assert.True(Scene.Get<bool>(io, "isActive"));
        Walk(KeyCode.D, 70);
        Assert.Equal(5, manager.activeAreaID);
        Assert.False(Scene.Get<bool>(io, "isActive"));
    }

    // E5: the boss trigger engages the wood boss (its life frame shows), and disengages it the next time.
    [Fact]
    public void BossTriggerEngagesAndDisengagesTheWoodBoss()
    {
        Scene.Level();
        Curve(new GameObject("PlayerPath") { tag = "PlayerPath" }, new Vector3(-50, 0, 0), new Vector3(50, 0, 0));
        var frame = Scene.Prefab("BossFrame");
        Level.Child(frame, "Bar").AddComponent<UIProgressBar>();
        var boss = new GameObject("BossWood");
        boss.transform.position = new Vector3(40, 0, 0);
        boss.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
        boss.AddComponent<Animator>();
        var wood = boss.AddComponent<BossWood>();
        wood.unitFrame = frame;
        Box("BossGate", new Vector3(4, 1, 0), new Vector3(2, 2, 2)).AddComponent<BossTrigger>().ID = 7;
        Walk(KeyCode.D, 40);
        Assert.True(wood.playerReach);
        Assert.True(wood.newUnitFrame.activeInHierarchy);
        // Out and back in: this second entry disengages the boss and hides its frame.
        Walk(KeyCode.A, 40);
        Walk(KeyCode.D, 40);
        Assert.False(wood.playerReach);
        Assert.False(wood.newUnitFrame.activeSelf);
    }

    // E6: a plane item entering the cartesian plane takes its origin and scale; its label shows "(x, y)" rounded,
    // follows it on screen, and hides when it leaves.
    [Fact]
    public void CartesianPlaneGivesTheHeroCoordinatesAndALabel()
    {
        var hero = Scene.Level().nature;
        var plane = Box("Plane", new Vector3(9, 5, 0), Vector3.one);
        // A unit box scaled 10: the plane spans x 4 to 14 and y 0 to 10.
        plane.transform.localScale = new Vector3(10, 10, 1);
        plane.AddComponent<MeshRenderer>();
        Level.Child(plane, "Origin", null, new Vector3(-0.5f, -0.5f, 0));
        plane.AddComponent<CartesianPlane>();
        var label = hero.coordinates.coordinatesLabel;
        Host.Frames(3);
        // Hidden at the start, with the hero at x 0, outside the plane.
        Assert.False(label.activeSelf);
        hero.transform.position = new Vector3(6, 0, 0);
        Host.Frames(3);
        Assert.True(label.activeSelf);
        Assert.Equal("(3, 0)", label.GetComponent<Text>().text);
        // The label sits at the screen point of the hero's coordinates transform.
        Assert.Equal(Camera.main.WorldToScreenPoint(hero.coordinates.transform.position), label.transform.position);
        hero.transform.position = new Vector3(-3, 0, 0);
        Host.Frames(3);
        // At x -3 she has left the plane, so the label hides.
        Assert.False(label.activeSelf);
    }

    // E6: the coordinates trigger shows the hero's label while the hero is inside.
    [Fact]
    public void CoordinatesTriggerShowsTheHerosLabelWhileInside()
    {
        var hero = Scene.Level().nature;
        Box("Coords", new Vector3(5, 1, 0), new Vector3(4, 2, 2)).AddComponent<CoordinatesTrigger>();
        var label = hero.coordinates.coordinatesLabel;
        // 30 frames put her in the trigger (x 3 to 7); the next 60 take her out of it.
        Walk(KeyCode.D, 30);
        Assert.True(label.activeSelf);
        Walk(KeyCode.D, 60);
        Assert.False(label.activeSelf);
    }

    // E6: the coordinate bars size themselves and their numbers from the active hero's position, within their limits.
    [Fact]
    public void CoordBarFollowsTheActiveHero()
    {
        var player = Scene.Level();
        var bar = new GameObject("CoordBar");
        bar.transform.position = new Vector3(-2, -1, 0);
        var sprites = new SpriteRenderer[4];
        for (int i = 0; i < 4; i++) sprites[i] = Level.Child(bar, "Bar" + i).AddComponent<SpriteRenderer>();
        var texts = new Text[2];
        for (int i = 0; i < 2; i++) texts[i] = Level.Child(Level.Child(bar, "Canvas" + i), "Number").AddComponent<Text>();
        bar.AddComponent<CoordBar>();
        Host.Frames(2);
        // Widths are 5 per unit of distance from the bar. The hero at x 0 is 2 right of x -2,
        // giving 10; at y 0 she is 1 above y -1, giving 5.
        Assert.Equal(10f, sprites[1].size.x, 3);
        Assert.Equal(5f, sprites[3].size.x, 3);
        Assert.Equal("10", texts[0].text);
        Assert.Equal("1", texts[1].text);
        player.nature.transform.position = new Vector3(-5, 0, 0);
        Host.Frames(2);
        // Left of the bar the width stops at 0, and the number's canvas stays at the bar's x, -2.
        Assert.Equal(0f, sprites[1].size.x);
        Assert.Equal("0", texts[0].text);
        Assert.Equal(-2f, texts[0].transform.parent.position.x);
        player.nature.transform.position = new Vector3(40, 0, 0);
        Host.Frames(2);
        // At x 40 the width would be 42 * 5 = 210 but stops at 128. The number's canvas sits at
        // the bar's end, -2 + 128 / 5 = 23.6.
        Assert.Equal(128f, sprites[1].size.x);
        Assert.Equal(23.6f, texts[0].transform.parent.position.x, 3);
    }

    // E6: the helper bars' gizmos (host's part: the editor calls OnDrawGizmos) run along their curve to the player's character.
    [Fact]
    public void HelperBarGizmosRunAlongTheirCurve()
    {
        var player = Scene.Level();
        var horizontal = new GameObject("HBar");
        Curve(horizontal, new Vector3(-5, 1, 0), new Vector3(5, 1, 0));
        var h = horizontal.AddComponent<HorizontalBar>();
        h.spacing = 10;
        var vertical = new GameObject("VBar");
        var curve = Curve(vertical, new Vector3(3, -3, 0), new Vector3(3, -2, 0));
        var v = vertical.AddComponent<VerticalBar>();
        v.spacing = 4;
        Host.Frame();
        // Host.Send calls OnDrawGizmos, as the editor would.
        Host.Send(h, "OnDrawGizmos");
        Host.Send(v, "OnDrawGizmos");
        var character = player.adaChar.transform.position;
        Assert.Equal(character, Scene.Get<Vector3>(h, "charPos"));
        Assert.Equal(10f, Scene.Get<float>(h, "delta"));
        // The vertical bar moved its curve's second point to the character's height. delta is then
        // the rise from the first point at y -3 to that height.
        Assert.Equal(new Vector3(3, character.y, 0), curve.Points[1].PositionWorld);
        Assert.Equal(character.y + 3, Scene.Get<float>(v, "delta"), 4);
    }

    // E7: a song trigger switches the music manager's song, and does not restart the song already chosen.
    [Fact]
    public void TriggerSongSwitchesTheSongOnce()
    {
        Scene.Level();
        var music = new GameObject("Music").AddComponent<AudioSource>();
        var manager = music.gameObject.AddComponent<MusicManager>();
        manager.labSong1 = new AudioClip();
        manager.forestSong1 = new AudioClip();
        Box("Forest", new Vector3(5, 1, 0), new Vector3(2, 2, 2)).AddComponent<TriggerSong>().song = 1;
        Box("Forest2", new Vector3(10, 1, 0), new Vector3(2, 2, 2)).AddComponent<TriggerSong>().song = 1;
        Walk(KeyCode.D, 45);
        Assert.Same(manager.forestSong1, music.clip);
        Assert.True(music.isPlaying);
        // Stopped by hand, so a second start would show as playing.
        music.Stop();   // so that a restart would show
        Walk(KeyCode.D, 50);
        Assert.False(music.isPlaying);
        // The second trigger names the song already chosen, so it does not start it again.
        Assert.Equal(1, manager.songPlaying);
    }

    // E7: a post-process trigger makes the manager blend its colour grading toward the trigger's profile at the
    // trigger's speed, for the trigger's transition time.
    [Fact]
    public void TriggerPostProcessBlendsTheGradingAtItsSpeed()
    {
        Scene.Level();
        var volume = new GameObject("PostProcess").AddComponent<PostProcessVolume>();
        volume.profile.AddSettings<ColorGrading>();
        volume.gameObject.AddComponent<PPManager>();
        var profile = new PostProcessProfile();
        var target = profile.AddSettings<ColorGrading>();
        target.temperature.value = 50;
        // Around x 0, where the hero starts, so she is inside from the first frame.
        var trigger = Box("Warm", new Vector3(0, 1, 0), new Vector3(2, 2, 2)).AddComponent<TriggerPostProcess>();
        trigger.pro = profile;
        trigger.speed = 2;
        trigger.transition = 1;
        Host.Seconds(1.1f);
        var temperature = volume.profile.GetSetting<ColorGrading>().temperature;
        Assert.True(temperature.overrideState);
        // At 1.1 s the temperature is on its way from 0 toward 50, and the override is set.
        Assert.InRange(temperature.value, 42, 46);
        float reached = temperature.value;
        Host.Seconds(1);
        // After the 1-second transition the blend stops, short of 50.
        Assert.Equal(reached, temperature.value);
    }

    // E8: K finds the hero, K again launches the ball at it on a ballistic arc; L puts the ball back.
    [Fact]
    public void LauncherThrowsTheBallAtTheHeroAndPutsItBack()
    {
        var player = Scene.Level(nature: false);
        var ball = new GameObject("Ball");
        ball.transform.position = new Vector3(8, 0.5f, 0);
        ball.AddComponent<SphereCollider>();
        var body = ball.AddComponent<Rigidbody>();
        ball.AddComponent<Launcher>().LaunchAngle = 45;
        Host.Frames(2);
        Host.Press(KeyCode.K);
        Host.Frames(10);
        Assert.True(Scene.Get<Transform>(ball.GetComponent<Launcher>(), "TargetObjectTF").CompareTag("Player"));
        // The first K only finds the target; the ball has not moved.
        Assert.Equal(8f, X(ball.transform));
        Host.Press(KeyCode.K);
        float top = 0;
        for (int i = 0; i < 100; i++) { Host.Frame(); top = Mathf.Max(top, Y(ball.transform)); }
        // At 45 degrees the arc peaks between y 2 and 2.5 and ends with the ball at (1, 0.5).
        Assert.InRange(top, 2, 2.5f);
        Assert.True(ball.transform.position == new Vector3(1, 0.5f, 0));
        Host.Press(KeyCode.L);
        Host.Frame();
        // L puts the ball back at its start and clears its velocity.
        Assert.Equal(new Vector3(8, 0.5f, 0), ball.transform.position);
        Assert.Equal(Vector3.zero, body.velocity);

        // 7 across and 8.5 up from the ball: steeper than 45 degrees.
        player.ada.transform.position = new Vector3(1, 9, 0);   // higher than 45 degrees reaches: no throw
        Host.Press(KeyCode.K);
        Host.Frames(2);
        Assert.Equal(Vector3.zero, body.velocity);
    }

    // E9: the laser finds the Player-tagged path-moving body, sweeps its beam to it and locks; the turret turns toward
    // the beam's end, here pointing back toward the world origin.
    [Fact]
    public void LaserTurretTracksThePathMovingBody()
    {
        Scene.Level();
        var body = new GameObject("Rover") { tag = "Player" };
        body.transform.position = new Vector3(15, 0, 0);
        body.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
        // Tagged Player, so the laser takes this body as its target.
        body.AddComponent<PathMovement>();
        var turret = new GameObject("Turret");
        turret.transform.position = new Vector3(25, 1, 0);
        var laser = Level.Child(turret, "Laser");
        var line = laser.AddComponent<LineRenderer>();
        var beam = laser.AddComponent<Laser>();
        turret.AddComponent<Canhao>();
        Host.Frames(5);
        Assert.Same(body.transform, beam.target);
        Assert.True(Scene.Get<bool>(beam, "locked"));
        Assert.True(line.enabled);
        Assert.True(line.GetPosition(1) == new Vector3(15.5f, 1.95f, 0));
        // The turret faces along the beam, from its start to its end.
        Assert.True(turret.transform.forward == (line.GetPosition(1) - line.GetPosition(0)).normalized);
    }
}

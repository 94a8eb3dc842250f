/*
 * Tests the game's puzzle components in a built scene. Each test builds a level through a
 * Scene.Level setup callback and keeps references to the parts it made. It then moves the hero
 * with Place or Use, lets time pass through Host, and asserts on fields, animator flags, material
 * colours and whether objects still exist. The static helpers build the pieces the puzzles read:
 * triggers whose ID matches the object they drive, doors, an elevator on a two-point curve, LED
 * materials and text labels. Use calls Place, so every interaction first puts the hero at the
 * trigger's x.
 */
using System.Collections.Generic;
using System.Linq;
using BansheeGz.BGSpline.Curve;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests
{
    // ---- the hero and the scene's pieces ----
    static void Place(PlayerManager p, float x)
    {
        // Only x changes. The hero stands at y 0, which is the bottom of every trigger made by
        // Trig, since those are centred at y 1 with height 2.
        Scene.Hero(p).transform.position = new Vector3(x, 0, 0);
        // Two frames pass after the move so that asserts made right after Place see what the new
        // position caused.
        Host.Frames(2);
    }

    /// <summary>Puts the active hero on the floor inside the trigger and presses E `times` times.</summary>
    static void Use(PlayerManager p, Component trigger, int times = 1)
    {
        // Only the trigger's x is used. This works only because Trig stands every trigger on the
        // floor at z 0.
        Place(p, trigger.transform.position.x);
        // Each press gets its own frame, so times = 2 gives two separate interactions rather than
        // one held key.
        for (int i = 0; i < times; i++) { Host.Press(KeyCode.E); Host.Frame(); }
    }

    static GameObject Box(string name, Vector3 at, Vector3 size, bool trigger = true, string tag = "Untagged")
    {
        // The tag is set in the initializer, so a helper such as Trig can give the object a tag
        // before any component is added.
        var go = new GameObject(name) { tag = tag };
        go.transform.position = at;
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        // Passing trigger = false gives a solid collider. The tests use this for platforms,
        // lights, blockers and the prism.
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>An interactive trigger with its ID, standing on the floor at x.</summary>
    static T Trig<T>(float x, int id) where T : Trigger
    {
        // The box is centred at y 1 and is 2 high, so it spans the floor up to y 2. It carries the
        // "InteractiveTrigger" tag.
        var t = Box(typeof(T).Name, new Vector3(x, 1, 0), new Vector3(1, 2, 1), true, "InteractiveTrigger").AddComponent<T>();
        // Puzzle objects are linked by equal IDs: lever 6 drives gear 6, and trigger 10 drives
        // cannon 10.
        t.ID = id;
        return t;
    }

    static ProximityDoor Door(float x)
    {
        var go = Box("Door", new Vector3(x, 1, 0), new Vector3(1, 2, 1));
        // The Animator and AudioSource go on before ProximityDoor. The gear test later reads the
        // door's "isOpen" flag from this Animator.
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        return go.AddComponent<ProximityDoor>();
    }

    static Elevator Lift(int id)
    {
        var go = new GameObject("Elevator");
        // The elevator sits at x 80, away from every trigger, so the hero can never touch it.
        go.transform.position = new Vector3(80, 0, 0);
        var curve = go.AddComponent<BGCurve>();
        // A two-point curve from (80, 0) up to (80, 5), giving the lift a 5-unit vertical path.
        curve.Points = new[] { new BGCurvePoint(curve, go.transform.position, true), new BGCurvePoint(curve, new Vector3(80, 5, 0), true) };
        Level.Child(go, "Platform");
        var lift = go.AddComponent<Elevator>();
        lift.ID = id;
        return lift;
    }

    static void Leds(Component computer) =>
        computer.gameObject.AddComponent<MeshRenderer>().materials = Enumerable.Range(0, 4).Select(_ => new Material(Shader.Find("Standard"))).ToArray();

    static Text Label() => new GameObject("Text").AddComponent<Text>();

    /// <summary>
    /// Follows Battery, then the Row at index row, then its Light, and reads the first material's
    /// "_Color". This relies on the Row and Light layout built in the battery test.
    /// </summary>
    static Color LightOf(Battery battery, int row) =>
        battery.transform.GetChild(row).GetChild(0).GetComponent<MeshRenderer>().materials[0].GetColor("_Color");

    // D1: Ada's interactions charge the batteries (wrapping past the max, lights following); the check computer
    // fails on wrong charges (failure colour, batteries empty after 1 s) and opens the door on right ones.
    [Fact]
    public void BatteryPuzzleOpensDoorOnRightCharges()
    {
        var pcs = new BatteryComputer[3];
        BatteryPuzzle puzzle = null;
        var p = Scene.Level(() =>
        {
            for (int i = 0; i < 3; i++)
            {
                // The three computers stand at x 5, 10 and 15. All share ID 1, the same ID as the
                // puzzle.
                pcs[i] = Trig<BatteryComputer>(5 + 5 * i, 1);
                pcs[i].number = i;
                pcs[i].battery = Level.Child(pcs[i].gameObject, "Battery").AddComponent<Battery>();
                // With maxValue 2, a battery counts 0, 1, 2 and then wraps to 0. The correct
                // charge for each battery is 1.
                pcs[i].battery.maxValue = 2;
                pcs[i].battery.answerValue = 1;
                // Each battery gets three light rows, and each row has one Light child. LightOf
                // reads this structure.
                for (int r = 0; r < 3; r++)
                {
                    var row = Level.Child(pcs[i].battery.gameObject, "Row");
                    row.AddComponent<BatteryLightRow>();
                    Level.Child(row, "Light").AddComponent<MeshRenderer>();
                }
            }
            puzzle = Level.Add<BatteryPuzzle>("BatteryPuzzle");
            puzzle.ID = 1;
            puzzle.computers = pcs;
            puzzle.door = Level.Add<BatteryDoor>("Door");
            puzzle.door.gameObject.AddComponent<Animator>();
            puzzle.door.gameObject.AddComponent<AudioSource>();
            puzzle.defaultLightColor = Color.yellow;
            puzzle.successLightColor = Color.green;
            puzzle.failedLightColor = Color.red;
        });
        Battery a = pcs[0].battery, b = pcs[1].battery;
        Use(p, pcs[0]);                       // Nature: not hers
        Assert.Equal(0, a.currentValue);

        // Q plus one frame switches the active hero, so the next presses come from the other
        // character.
        Host.Press(KeyCode.Q);
        Host.Frame();
        // Two presses take the battery from 0 to 1 to 2.
        Use(p, pcs[0], 2);
        Assert.Equal(2, a.currentValue);
        // At charge 2, row 1 shows the puzzle's default colour, yellow.
        Assert.Equal(Color.yellow, LightOf(a, 1));
        Use(p, pcs[0]);                       // past the max: empty, lights off
        Assert.Equal(0, a.currentValue);
        Assert.Equal(Color.gray, LightOf(a, 0));
        Use(p, pcs[1]);
        // This leaves a at 0, b at 1 and the third battery at 1. Using the third computer runs the
        // check, which fails because a is not 1.
        Use(p, pcs[2]);                       // 0 and 1: wrong
        // The failure colour shows at once, before any time has passed.
        Assert.Equal(Color.red, LightOf(b, 0));
        // 1.1 s is just past the 1 s after which the batteries are emptied.
        Host.Seconds(1.1f);
        Assert.Equal(0, b.currentValue);
        Assert.Equal(Color.gray, LightOf(b, 0));
        Assert.False(puzzle.door.GetComponent<Animator>().GetBool("isOpen"));

        Use(p, pcs[0]);
        Use(p, pcs[1]);
        // All batteries were emptied, so one press each takes them from 0 to 1, which matches
        // answerValue for every one.
        Use(p, pcs[2]);                       // 1 and 1: right
        Assert.Equal(Color.green, LightOf(a, 0));
        // The success colour reaches every row, as the check on row 2 of the third battery shows.
        Assert.Equal(Color.green, LightOf(pcs[2].battery, 2));
        Assert.True(puzzle.door.GetComponent<Animator>().GetBool("isOpen"));
    }

    // D2: each minion marks itself on the master; only with all marked does the master turn on and its
    // interaction reach its output.
    [Fact]
    public void MasterComputerReachesOutputWithAllMinions()
    {
        TriggerMasterComputer master = null;
        var minions = new TriggerMinionComputer[2];
        Elevator output = null;
        var p = Scene.Level(() =>
        {
            master = Trig<TriggerMasterComputer>(5, 2);
            // The private "active" array has one slot per minion. Its length 2 matches the two
            // minions made below.
            Level.Set(master, "active", new bool[2]);
            // The master's ObjectMasterComputer has ID 3, the same ID as the minions' triggers.
            // That is how minions mark themselves on it.
            master.gameObject.AddComponent<ObjectMasterComputer>().ID = 3;
            Leds(master);
            for (int i = 0; i < 2; i++)
            {
                // Minions stand at x 10 and 15 and are numbered 0 and 1. The number picks their
                // slot in the master's array.
                minions[i] = Trig<TriggerMinionComputer>(10 + 5 * i, 3);
                minions[i].number = i;
                Leds(minions[i]);
            }
            // The lift has ID 2, the same ID as the master's trigger, so it is the output the
            // master's interaction reaches.
            output = Lift(2);
        });
        Use(p, minions[0]);
        // With only one of two slots marked, using the master neither turns it on nor reaches the
        // lift.
        Use(p, master);
        Assert.False(master.on);
        Assert.False(output.on);

        Use(p, minions[1]);
        Assert.True(master.on);
        // Only after the second minion has marked its slot does using the master switch the output
        // on.
        Use(p, master);
        Assert.True(output.on);
    }

    // D3: each computer enables one half of the elevator terminal (success message); the terminal shows a failure
    // message until both are on, then starts the elevator.
    [Fact]
    public void ElevatorTerminalNeedsBothComputers()
    {
        var pcs = new TriggerCompiuter[2];
        TriggerElevator terminal = null;
        Elevator lift = null;
        var p = Scene.Level(() =>
        {
            var ok = Level.Add<SuccessMessage>("SuccessMessage");
            ok.textUp = Label(); ok.textDown = Label();
            var no = Level.Add<FailMessage>("FailMessage");
            no.textUp = Label(); no.textDown = Label();
            for (int i = 0; i < 2; i++)
            {
                pcs[i] = Trig<TriggerCompiuter>(5 + 5 * i, 4);
                // These numbers start at 1, not 0. Each number enables its own half of the
                // terminal.
                pcs[i].number = i + 1;
            }
            terminal = Trig<TriggerElevator>(15, 5);
            // The terminal's ObjectCompiuter has ID 4, the same ID as both computers' triggers.
            terminal.gameObject.AddComponent<ObjectCompiuter>().ID = 4;
            lift = Lift(5);
            // The lift carries Elevator ID 5 and ObjectElevator ID 5, both matching the terminal
            // trigger's ID 5.
            lift.gameObject.AddComponent<ObjectElevator>().ID = 5;
        });
        Use(p, pcs[0]);
        Assert.True(SuccessMessage.Instance().gameObject.activeSelf);
        Assert.Equal("Ativado", SuccessMessage.Instance().textUp.text);
        // One computer out of two is not enough, so the terminal shows the failure message and the
        // lift stays inactive.
        Use(p, terminal);
        Assert.True(FailMessage.Instance().gameObject.activeSelf);
        Assert.False(lift.active);

        Use(p, pcs[1]);
        Use(p, terminal);
        Assert.Equal("ELEVADOR ATIVADO", SuccessMessage.Instance().textUp.text);
        // The second success text and both lift flags show that the terminal started the elevator.
        Assert.True(lift.active && lift.on);
    }

    static GearPlacement Gear(float angle, float step, float max, int id)
    {
        var gear = Level.Add<GearPlacement>("Gear");
        gear.ID = id;
        // Both angle and newAngle start at the given angle, so the gear begins at rest.
        gear.angle = gear.newAngle = angle;
        gear.dtAngle = step;
        gear.maxAngle = max;
        // The assertions read eulerAngles.z, so axis value 3 turns these gears about z.
        gear.axis123xyz = 3;
        return gear;
    }

    // D4: each interaction turns a gear by its step, also from a start at its limit; pointer at 315 and small gear
    // at 360 open the door and lock the gears.
    [Fact]
    public void GearsAtTheirAnglesOpenTheDoor()
    {
        Trigger pointerLever = null, smallLever = null, fromLimitLever = null;
        GearPlacement pointer = null, small = null, fromLimit = null;
        GearPuzzle puzzle = null;
        var p = Scene.Level(() =>
        {
            pointerLever = Trig<Trigger>(5, 6);
            smallLever = Trig<Trigger>(10, 7);
            pointer = Gear(225, 45, 315, 6);
            small = Gear(270, 90, 360, 7);
            fromLimitLever = Trig<Trigger>(15, 9);
            // This gear steps 45 at a time from 0 up to its maxAngle of 90.
            fromLimit = Gear(0, 45, 90, 9);
            puzzle = Level.Add<GearPuzzle>("GearPuzzle");
            puzzle.ID = 6;
            puzzle.pointer = pointer;
            puzzle.SmallGear = small;
            puzzle.door = Door(20);
        });
        Use(p, fromLimitLever, 2);
        // Two steps take it 0 → 45 → 90, and newAngle settles exactly on the limit.
        Assert.Equal(90, fromLimit.newAngle);
        Use(p, pointerLever);
        // The pointer turns gradually from 225 to 270 over time. The assertion allows one decimal
        // place after 2 s.
        Host.Seconds(2);
        Assert.Equal(270, pointer.transform.rotation.eulerAngles.z, 1);
        Assert.False(puzzle.door.enabled);
        Use(p, smallLever);
        // The small gear steps 270 → 360 in one press and now sits at its target. The pointer is
        // not yet at its target, so the door stays off.
        Assert.Equal(360, small.newAngle);
        Assert.False(puzzle.door.enabled);

        // The pointer goes 270 → 315, so both gears are now on target. The door is enabled and
        // both gears are disabled, which locks them.
        Use(p, pointerLever);
        Assert.True(puzzle.door.enabled && !pointer.enabled && !small.enabled);
        // The hero is placed on the ProximityDoor at x 20 so that it opens.
        Place(p, 20);
        Assert.True(puzzle.door.GetComponent<Animator>().GetBool("isOpen"));
    }

    static PolygonComputer Polygon(float x, int number)
    {
        // All polygon computers share ID 8, the puzzle's ID.
        var pc = Trig<PolygonComputer>(x, 8);
        pc.number = number;
        // Child order matters: Screen is 0, Shape is 1 and Stand is 2. The test reads the Shape
        // mesh through GetChild(1).
        Level.Child(pc.gameObject, "Screen");
        Level.Child(pc.gameObject, "Shape").AddComponent<MeshFilter>();
        var stand = Level.Child(pc.gameObject, "Stand");
        Level.Child(stand, "Top");
        // The Step collider on the stand starts disabled.
        Level.Child(stand, "Step").AddComponent<BoxCollider>().enabled = false;
        return pc;
    }

    // D5: choosing the polygon with fewer sides removes a port, the other adds one back; with no ports left the
    // tagged barriers are destroyed.
    [Fact]
    public void PolygonChoicesRemovePortsThenBarriers()
    {
        PolygonPuzzle puzzle = null;
        GameObject barrier = null;
        var p = Scene.Level(() =>
        {
            puzzle = Level.Add<PolygonPuzzle>("PolygonPuzzle");
            puzzle.ID = 8;
            // Seven meshes, indexed as sides minus 3, cover polygons with 3 to 9 sides. A triangle
            // uses shapes[0].
            puzzle.shapes = Enumerable.Range(0, 7).Select(_ => new Mesh()).ToArray();
            // Port1 to Port3 are the puzzle's first three children. The Port helper below depends
            // on that order through GetChild(i - 1).
            for (int i = 1; i <= 3; i++) Level.Child(puzzle.gameObject, "Port" + i);
            puzzle.computers = new[] { Polygon(5, 0), Polygon(10, 1) };
            barrier = new GameObject("Barrier") { tag = "PollygonPuzzleTag" };
        });
        PolygonComputer[] pcs = puzzle.computers;
        GameObject Port(int i) => puzzle.transform.GetChild(i - 1).gameObject;
        // Returns the computer whose polygon has fewer sides when fewer is true, and the other
        // computer otherwise. It is re-evaluated after each choice because the polygons change.
        PolygonComputer Pick(bool fewer) => (pcs[0].currentPolygon < pcs[1].currentPolygon) == fewer ? pcs[0] : pcs[1];

        Assert.NotEqual(pcs[0].currentPolygon, pcs[1].currentPolygon);
        // The computer's Shape mesh is the shape stored at its side count minus 3.
        Assert.Same(puzzle.shapes[pcs[1].currentPolygon - 3], pcs[1].transform.GetChild(1).GetComponent<MeshFilter>().mesh);
        Use(p, Pick(false));                  // wrong with all ports: stays 3
        // A right choice removes the highest active port first, so Port3 goes.
        Use(p, Pick(true));
        Assert.False(Port(3).activeSelf);
        // A wrong choice with ports missing adds Port3 back.
        Use(p, Pick(false));
        Assert.True(Port(3).activeSelf);
        Use(p, Pick(true));
        // These two right choices remove Port3 and then Port2. One port remains, so the barrier
        // still exists.
        Use(p, Pick(true));
        Assert.True(barrier != null);
        Use(p, Pick(true));
        Assert.False(Port(1).activeSelf);
        // Unity's == reports a destroyed object as null. That is how the destroyed barrier is
        // detected.
        Assert.True(barrier == null);
    }

    static ObjectPrancha Plank(float x, int id)
    {
        var plank = Level.Add<ObjectPrancha>("Prancha");
        plank.ID = id;
        plank.transform.position = new Vector3(x, 3, 0);
        var board = Level.Child(plank.gameObject, "Board");
        // The board is 4 long and 0.2 thick, so its ends are 2 from the pivot.
        board.transform.localScale = new Vector3(4, 0.2f, 1);
        board.AddComponent<MeshRenderer>();
        // The trigger is parented after Board, which gives the child order Board 0, trigger 1,
        // Base 2, LeftLabel 3, RightLabel 4. The test reads children by these indexes.
        Trig<TriggerPrancha>(x, id).transform.parent = plank.transform;
        Level.Child(plank.gameObject, "Base");
        Level.Child(plank.gameObject, "LeftLabel");
        Level.Child(plank.gameObject, "RightLabel");
        return plank;
    }

    // D6: each interaction tilts the plank by its step, turning back at 45 and -45; the corner labels follow the
    // plank's ends.
    [Fact]
    public void PlankTiltsBetweenItsLimits()
    {
        ObjectPrancha plank = null;
        var p = Scene.Level(() => { plank = Plank(5, 9); plank.dtAngle = 45; });
        var lever = plank.GetComponentInChildren<TriggerPrancha>();
        Transform board = plank.transform.GetChild(0), left = plank.transform.GetChild(3), right = plank.transform.GetChild(4);

        // One press takes the plank from 0 to 45, and after 2 s the board shows 45 about z.
        Use(p, lever);
        Host.Seconds(2);
        Assert.Equal(45, board.rotation.eulerAngles.z, 1);
        // At 45°, ends 2 from the pivot differ in height by 4 · sin 45 ≈ 2.83, which is more than
        // 2.5.
        Assert.True(right.position.y - left.position.y > 2.5f);
        Use(p, lever, 2);                     // back at 45: 0, then -45
        Host.Seconds(2);
        Assert.Equal(-45, plank.angle, 1);
        Assert.True(left.position.y - right.position.y > 2.5f);
        Use(p, lever);                        // back at -45
        // At the lower limit the direction turns back again, so the next target is 0.
        Assert.Equal(0, plank.newAngle);
    }

    // D7: one trigger steps the cannon's angle, the other fires a projectile at the target with it; the hit
    // raises the platform.
    [Fact]
    public void CannonShotAtTargetRaisesPlatform()
    {
        Trigger aim = null, fire = null;
        CannonPuzzle cannon = null;
        PlataformUp platform = null;
        var p = Scene.Level(() =>
        {
            // The aim trigger (ID 10) drives the cannon (ID 10). The fire trigger (ID 11) drives
            // ShootCannonPuzzle (ID 11).
            aim = Trig<TriggerCannonPuzzle>(5, 10);
            fire = Trig<TriggerLaunchCannonPuzzle>(10, 11);
            cannon = Level.Add<CannonPuzzle>("Cannon");
            cannon.transform.position = new Vector3(20, 2, 0);
            cannon.ID = 10;
            cannon.dtAngle = 15;
            // The private "Cannon" field points to the Barrel child. The test later reads that
            // child's rotation through GetChild(0).
            Level.Set(cannon, "Cannon", Level.Child(cannon.gameObject, "Barrel").transform);
            var shoot = cannon.gameObject.AddComponent<ShootCannonPuzzle>();
            shoot.ID = 11;
            Level.Set(shoot, "ShootPosition", cannon.transform);
            var shell = Scene.Prefab("Projectile");
            shell.tag = "Projectile";
            shell.AddComponent<Rigidbody>();
            shell.AddComponent<SphereCollider>().radius = 0.2f;
            shell.AddComponent<BossProjectile>().damageEffect = Scene.Prefab("Explosion");
            Level.Set(shoot, "projectilePrefab", shell);
            // The platform is a solid box at x 40, and the target is a trigger at x 30, between
            // the cannon at x 20 and the platform.
            platform = Box("Platform", new Vector3(40, 1, 0), new Vector3(4, 0.5f, 2), false).AddComponent<PlataformUp>();
            platform.gameObject.AddComponent<Animator>();
            var target = Box("Target", new Vector3(30, 2, 0), new Vector3(2, 2, 2)).AddComponent<TargetCannonPuzzle>();
            Level.Set(target, "plataform", platform);
            Level.Set(shoot, "target", target.transform);
        });
        // Three steps of 15 give 45.
        Use(p, aim, 3);
        Host.Seconds(2);
        Assert.Equal(45, cannon.transform.GetChild(0).rotation.eulerAngles.z, 1);
        // The platform's collider is off before the hit, even though Box made it enabled.
        Assert.False(platform.GetComponent<BoxCollider>().enabled);

        Use(p, fire);
        Assert.NotNull(Object.FindObjectOfType<BossProjectile>());
        Host.Seconds(2);
        // Within 2 s the projectile has hit the target and is gone.
        Assert.Null(Object.FindObjectOfType<BossProjectile>());
        Assert.True(platform.GetComponent<Animator>().GetBool("UP"));
        Assert.True(platform.GetComponent<BoxCollider>().enabled);
    }

    static LaserCannon Laser(float x)
    {
        // The range box is 16 wide and 14 high, centred at y 6, so it spans x ± 8 and y −1 to 13.
        var go = Box("Laser", new Vector3(x, 6, 0), new Vector3(16, 14, 4));
        go.layer = 2;                         // its range: Ignore Raycast
        go.AddComponent<LineRenderer>();
        var laser = go.AddComponent<LaserCannon>();
        // Aim is the cannon's own transform.
        laser.aim = go.transform;
        laser.turnSpeed = 50;
        laser.coolDownTime = 0.5f;
        laser.precision = 0.1f;
        laser.reach = 20;
        laser.damage = 1;
        return laser;
    }

    // D8: the laser cannons track the hero in range and fire when aimed; where their beams cross on the button,
    // both lock on it, the button turns green and the door is enabled.
    [Fact]
    public void LaserBeamsCrossingOnButtonEnableDoor()
    {
        LaserIntersectionPuzzle puzzle = null;
        LaserCannon a = null, b = null;
        GameObject button = null;
        var p = Scene.Level(() =>
        {
            a = Laser(45);
            b = Laser(55);
            button = new GameObject("Button");
            button.transform.position = new Vector3(50, 0.5f, 0);
            button.AddComponent<MeshRenderer>();
            puzzle = Level.Add<LaserIntersectionPuzzle>("LaserPuzzle");
            Level.Set(puzzle, "laser1", a);
            Level.Set(puzzle, "laser2", b);
            Level.Set(puzzle, "point", new GameObject("Point").transform);
            Level.Set(puzzle, "button", button.transform);
            puzzle.door = Door(60);
        });
        // At x 53 the hero stands off the button, inside the lasers' range. The cannons fire and
        // cause damage, but the door stays off.
        Place(p, 53);
        Host.Seconds(1);
        Assert.True(p.health < p.maxHealth);
        Assert.False(puzzle.door.enabled);

        // At the button's x, both beams meet on it.
        Place(p, 50);
        Host.Seconds(1);
        // Scene.Get reads each cannon's private targetLocked flag.
        Assert.True(Scene.Get<bool>(a, "targetLocked") && Scene.Get<bool>(b, "targetLocked"));
        Assert.Equal(Color.green, button.GetComponent<MeshRenderer>().material.GetColor("_Color"));
        Assert.True(puzzle.door.enabled);
    }

    // D8: MathHelper gives the crossing point of two beams, and nothing for parallel beams or beams stopping short.
    [Fact]
    public void LineIntersectFindsOnlyCrossingBeams()
    {
        Scene.Empty();
        LineRenderer Line(float ax, float ay, float bx, float by)
        {
            var line = new GameObject("Line").AddComponent<LineRenderer>();
            line.SetPositions(new[] { new Vector3(ax, ay, 0), new Vector3(bx, by, 0) });
            return line;
        }
        // The two diagonals of a 4 by 4 square cross at (2, 2).
        Assert.True(MathHelper.LineIntersect(Line(0, 0, 4, 4), Line(0, 4, 4, 0), out Vector2 hit));
        Assert.Equal(new Vector2(2, 2), hit);
        // Both lines have slope 1 and are offset by 1, so they are parallel.
        Assert.False(MathHelper.LineIntersect(Line(0, 0, 4, 4), Line(0, 1, 4, 5), out _));
        // The first segment ends at (1, 1), before the crossing point (2, 2) of the full lines.
        Assert.False(MathHelper.LineIntersect(Line(0, 0, 1, 1), Line(0, 4, 4, 0), out _));
        // The same case with the arguments swapped. The result is false whichever segment stops
        // short.
        Assert.False(MathHelper.LineIntersect(Line(0, 4, 4, 0), Line(0, 0, 1, 1), out _));
    }

    // D9: each interaction moves the laser one step; its beam lights the prism (split beams, green) only while it
    // reaches it.
    [Fact]
    public void LaserReachingPrismaLightsIt()
    {
        Trigger lever = null;
        Prisma prisma = null;
        var p = Scene.Level(() =>
        {
            // Lever 12 drives the reflect puzzle, which also has ID 12.
            lever = Trig<Trigger>(15, 12);
            var puzzle = Level.Add<LaserReflectPuzzle>("LaserReflectPuzzle");
            puzzle.ID = 12;
            var laser = Box("Laser", new Vector3(20, 4, 0), new Vector3(20, 10, 4));
            laser.transform.parent = puzzle.transform;
            laser.AddComponent<LineRenderer>();
            var cannon = laser.AddComponent<LaserCannonReflect>();
            cannon.aim = laser.transform;
            cannon.reach = 10;
            // The prism is a solid 1-unit box at (30, 2), inside the laser's reach of 10 from x
            // 20.
            prisma = Box("Prisma", new Vector3(30, 2, 0), Vector3.one, false).AddComponent<Prisma>();
            prisma.transform.parent = puzzle.transform;
            prisma.gameObject.AddComponent<MeshRenderer>();
            prisma.gameObject.AddComponent<LineRenderer>();
            // The private index is set to 1 as the laser's starting step.
            Level.Set(cannon, "prisma", prisma);
            Level.Set(cannon, "index", 1);
        });
        Material material = prisma.GetComponent<MeshRenderer>().material;
        // The split beam is read from the LineRenderer on the prism's first child.
        LineRenderer split = prisma.transform.GetChild(0).GetComponent<LineRenderer>();
        foreach (bool lit in new[] { false, true, false })  // the laser at y 3, 2 (the prism's height), 3
        {
            Use(p, lever);
            Host.Seconds(1);
            Assert.Equal(lit, prisma.isActive);
            Assert.Equal(lit ? Color.green : Color.white, material.GetColor("_Color"));
            Assert.Equal(lit, prisma.GetComponent<LineRenderer>().enabled);
            // When lit, the split beam's end point moves away from the prism's position.
            Assert.Equal(lit, split.GetPosition(1) != prisma.transform.position);
        }
    }

    static CarniBulb Bulb(LampPuzzle puzzle, float x)
    {
        // The bulb is a trigger on the floor, and its light is a solid box 5 units above it, at y
        // 6.
        var bulb = Box("Bulb", new Vector3(x, 1, 0), Vector3.one);
        bulb.transform.parent = puzzle.transform;
        bulb.AddComponent<Animator>();
        var carni = bulb.AddComponent<CarniBulb>();
        carni.target = Box("Light", new Vector3(x, 6, 0), Vector3.one, false).transform;
        return carni;
    }

    // D10: bulbs are active while their light reaches them and dry when a LightBlocker cuts it; touching an active
    // bulb hurts; with all dry the door opens, the bulbs become effects and the plank stops.
    [Fact]
    public void LampPuzzleOpensDoorWhenAllBulbsAreDry()
    {
        LampPuzzle puzzle = null;
        var bulbs = new CarniBulb[2];
        var p = Scene.Level(() =>
        {
            puzzle = Level.Add<LampPuzzle>("LampPuzzle");
            bulbs[0] = Bulb(puzzle, 20);
            bulbs[1] = Bulb(puzzle, 30);
            puzzle.door = Door(40);
            puzzle.destroyer = Scene.Prefab("Effect");
            puzzle.prancha = Plank(50, 13);
            // bulbDir is set to 1.
            puzzle.bulbDir = 1;
        });
        Assert.True(bulbs[0].isActive);
        Place(p, 20);
        // Touching an active bulb costs exactly 1 health.
        Assert.Equal(p.maxHealth - 1, p.health);

        // A LightBlocker at y 4 sits between the light at y 6 and the bulb at y 1.
        Box("Blocker", new Vector3(20, 4, 0), Vector3.one, false, "LightBlocker");
        Host.Seconds(1);
        Assert.False(bulbs[0].isActive);
        Assert.True(bulbs[0].GetComponent<Animator>().GetBool("Dry"));
        Place(p, 20);                         // a dry bulb does not hurt
        Assert.Equal(p.maxHealth - 1, p.health);
        Assert.False(puzzle.door.enabled);

        Box("Blocker", new Vector3(30, 4, 0), Vector3.one, false, "LightBlocker");
        Host.Frames(2);
        // Two frames after the last bulb dries, the door is enabled and the plank is disabled.
        Assert.True(puzzle.door.enabled && !puzzle.prancha.enabled);
        Assert.Empty(Object.FindObjectsOfType<CarniBulb>());
        // The assertion expects one effect clone at each bulb's x, in the order 20 then 30.
        Assert.Equal(new[] { 20f, 30f }, Object.FindObjectsOfType<GameObject>().Where(g => g.name == "Effect(Clone)").Select(g => g.transform.position.x));
    }

    // D11: each ball touched explodes and counts once; when all have exploded the door is destroyed after 1 s.
    [Fact]
    public void BallsExplodeOnceThenDoorGoes()
    {
        var balls = new BallExplosion[2];
        GameObject door = null;
        var p = Scene.Level(() =>
        {
            var puzzle = Level.Add<BallExplosionPuzzle>("BallPuzzle");
            for (int i = 0; i < 2; i++)
            {
                // The balls are triggers at x 10 and 15 under the puzzle.
                var ball = Box("Ball", new Vector3(10 + 5 * i, 1, 0), Vector3.one);
                ball.transform.parent = puzzle.transform;
                ball.AddComponent<ParticleSystem>();
                ball.AddComponent<MeshRenderer>();
                balls[i] = ball.AddComponent<BallExplosion>();
            }
            door = Level.Child(puzzle.gameObject, "Door");
            door.AddComponent<BallExplosionDoor>();
        });
        Place(p, 10);
        Assert.True(balls[0].GetComponent<ParticleSystem>().isPlaying);
        // An exploded ball plays its particles and hides its mesh.
        Assert.False(balls[0].GetComponent<MeshRenderer>().enabled);
        Place(p, 5);
        // Leaving and coming back to the same ball does not count again, so after 1.5 s only one
        // of the two has counted and the door remains.
        Place(p, 10);                         // the same ball again: no count
        Host.Seconds(1.5f);
        Assert.True(door != null);

        Place(p, 15);
        Host.Seconds(0.9f);
        Assert.True(door != null);
        Host.Seconds(0.2f);
        // Checks at 0.9 s and 1.1 s bracket the 1 s delay after the last ball.
        Assert.True(door == null);
    }

    /// <summary>
    /// Returns the longest stretch of consecutive entries exactly equal to value, or 0 for an empty
    /// list. For [30, 30, 0, 30] and 30, run goes 1, 2, 0, 1, so best is 2.
    /// </summary>
    static int LongestRun(List<float> values, float value)
    {
        int best = 0, run = 0;
        foreach (float v in values) best = System.Math.Max(best, run = v == value ? run + 1 : 0);
        return best;
    }

    // D12: the pendulum swings between its limits, pausing at the ends, also from a start at its limit; Spin turns
    // its object about its axis.
    [Fact]
    public void PendulumSwingsAndPausesAtEndsAndSpinTurns()
    {
        PenduloPuzzle pendulum = null, fromLimit = null;
        Spin spin = null;
        Scene.Level(() =>
        {
            pendulum = Level.Add<PenduloPuzzle>("Pendulo");
            pendulum.gameObject.AddComponent<Animator>();
            // Scene.Level's Level.Set fills the private limits of −30 and 30 and a 0.5 s pause at
            // 0.
            Level.Set(pendulum, "minAngle", -30f);
            Level.Set(pendulum, "maxAngle", 30f);
            Level.Set(pendulum, "cdGrounded", 0.5f);
            fromLimit = Level.Add<PenduloPuzzle>("Pendulo2");   // from 0 to 45
            fromLimit.gameObject.AddComponent<Animator>();
            spin = Level.Add<Spin>("Spin");
            spin.speed = 90;
            // Axis value 2 turns the object about y, as the 90° Euler check below shows.
            spin.axis123xyz = 2;
        });
        var angles = new List<float>();
        float top = 0;
        // Over 250 frames the test records every angle of the first pendulum and only the highest
        // angle of the second.
        for (int i = 0; i < 250; i++)
        {
            Host.Frame();
            angles.Add(Scene.Get<float>(pendulum, "currentAngle"));
            top = Mathf.Max(top, Scene.Get<float>(fromLimit, "currentAngle"));
        }
        Assert.Equal(45, top);
        Assert.Equal(30, angles.Max());
        Assert.Equal(-30, angles.Min());
        // The ranges 48 to 52 for 1 s and 23 to 27 for 0.5 s assume about 50 frames per second of
        // game time.
        Assert.InRange(LongestRun(angles, 30), 48, 52);   // cdHigh: 1 s
        Assert.InRange(LongestRun(angles, -30), 48, 52);
        Assert.InRange(LongestRun(angles, 0), 23, 27);    // cdGrounded: 0.5 s

        Vector3 facing = spin.transform.forward;
        Host.Seconds(1);
        // At a speed of 90, one second turns the forward vector 90° about y, within 0.01.
        Assert.True((spin.transform.forward - Quaternion.Euler(0, 90, 0) * facing).magnitude < 0.01f);
    }
}

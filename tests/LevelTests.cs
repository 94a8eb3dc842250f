using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>Nature's controller, collider, animator, PlaneItem, coordinates label and renderers are off.</summary>
    static void NatureIsSwitchedOff(PlayerManager player)
    {
        var nature = player.nature.gameObject;
        Assert.False(player.nature.enabled);
        Assert.False(nature.GetComponent<Collider>().enabled);
        Assert.False(nature.GetComponent<Animator>().enabled);
        Assert.False(nature.GetComponent<PlaneItem>().enabled);
        Assert.False(player.nature.coordinates.coordinatesLabel.GetComponent<UnityEngine.UI.Text>().enabled);
        Assert.All(nature.GetComponentsInChildren<Renderer>(), r => Assert.False(r.enabled));
    }

    // A2: the level adds player 1 by itself; Ada and Nature appear at the spawner, Ada active, the camera on her.
    [Fact]
    public void LevelSpawnsBothHeroesWithAdaActive()
    {
        var player = Scene.Level(nature: false);
        // Kept before the reload so the check after it can prove this same instance survived, not
        // just that one exists.
        var manager = Object.FindObjectOfType<GameManager>();

        Assert.Equal(0, player.charActive);
        // The third argument is decimal places: x must round to 0 at two places, y only at one.
        Assert.Equal(0, player.ada.transform.position.x, 2);
        Assert.Equal(0, player.nature.transform.position.x, 2);
        Assert.Equal(0, player.ada.transform.position.y, 1);
        Assert.True(player.ada.enabled);
        NatureIsSwitchedOff(player);
        Assert.Same(player.ada.transform, Object.FindObjectOfType<CameraController>().target);

        // The level loaded again brings its own GameManager, which gives way to the one kept from before.
        UnityEngine.SceneManagement.SceneManager.LoadScene(Level.Scene);
        // Object.Destroy takes effect only at the end of a frame, so frames pass before the
        // managers are counted.
        Host.Frames(2);
        Assert.Same(manager, Object.FindObjectOfType<GameManager>());
        Assert.Single(Object.FindObjectsOfType<GameManager>());
        // The kept player must not be doubled by the reload either.
        Assert.Single(Object.FindObjectsOfType<PlayerManager>());
    }

    // A3: D runs (running flag), Space jumps; jump charges come back on landing; a jump while running keeps the run.
    [Fact]
    public void HeroRunsAndJumps()
    {
        var player = Scene.Level();
        var nature = player.nature;

        Host.Hold(KeyCode.D);
        Host.Frames(20);
        Assert.True(nature.anim.GetBool("running"));
        Assert.True(nature.transform.position.x > 1);
        Host.Release(KeyCode.D);
        Host.Frame();
        // One frame after letting go of D is enough for the running flag to drop.
        Assert.False(nature.anim.GetBool("running"));

        Host.Press(KeyCode.Space);
        Host.Frames(10);
        Assert.True(nature.transform.position.y > 1);
        // Two charges at rest; the jump spends one, leaving 1.
        Assert.Equal(1, nature.jumpCharges);
        Host.Frames(60);
        Assert.Equal(0, nature.transform.position.y, 1);
        // Sixty more frames bring her back to the ground, which restores both charges.
        Assert.Equal(2, nature.jumpCharges);

        Host.Hold(KeyCode.D);
        Host.Frames(5);
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.True(player.running);
        Assert.True(nature.body.velocity.x > 0);
        Host.Release(KeyCode.D);
    }

    // A3: Ada jumps twice in the air; Nature's second press while falling glides instead.
    [Fact]
    public void AdaDoubleJumpsAndNatureGlides()
    {
        var player = Scene.Level();
        // Nature is the active hero here; after 35 frames she is past the top of the jump and
        // falling.
        Host.Press(KeyCode.Space);
        Host.Frames(35);
        Assert.True(player.nature.body.velocity.y < 0);
        Host.Press(KeyCode.Space);
        Host.Frames(40);
        // While gliding, the fall speed stays between 0.2 and about 1 unit per second downwards.
        Assert.InRange(player.nature.body.velocity.y, -1.01f, -0.2f);
        Assert.True(player.nature.jumpCharges <= 0);

        // 150 frames let her land before Q hands control to Ada.
        Host.Frames(150);
        Host.Press(KeyCode.Q);
        Host.Frames(5);
        var ada = player.ada;
        Host.Press(KeyCode.Space);
        Host.Frames(10);
        float firstHeight = ada.transform.position.y;
        Host.Press(KeyCode.Space);
        Host.Frames(10);
        // The second jump in the air must lift her above the height the first one reached.
        Assert.True(ada.transform.position.y > firstHeight);
        Assert.Equal(0, ada.jumpCharges);
        float rising = ada.body.velocity.y;
        // With no charges left, this press must add no upward speed, so gravity keeps slowing her.
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.True(ada.body.velocity.y < rising);
    }

    // A4: Q switches to the other hero at the same place, and the first one is switched off.
    [Fact]
    public void SwitchHeroHandsOverPlaceAndCamera()
    {
        var player = Scene.Level();
        Host.Hold(KeyCode.D);
        Host.Frames(15);
        // Q is pressed while D is still held, so the switch happens mid-run.
        Host.Press(KeyCode.Q);
        Host.Frame();
        Host.Release(KeyCode.D);

        // 0 is Ada, the same index that LevelSpawnsBothHeroesWithAdaActive sees at the start.
        Assert.Equal(0, player.charActive);
        Assert.Equal(player.nature.transform.position.x, player.ada.transform.position.x, 3);
        Assert.Same(player.ada.transform, Object.FindObjectOfType<CameraController>().target);
        NatureIsSwitchedOff(player);
        Assert.True(player.ada.enabled && player.ada.GetComponent<Collider>().enabled);
    }

    // A5: W and S move the camera's look offset up to +3 and down to -3; it comes back when let go.
    [Fact]
    public void LookUpAndDownMovesTheCamera()
    {
        Scene.Level();
        var camera = Object.FindObjectOfType<CameraController>();
        Host.Hold(KeyCode.W);
        Host.Frames(60);
        // Sixty frames of holding are enough to reach the +3 bound, and the offset must stop
        // there.
        Assert.Equal(3, camera.lookOffset);
        Host.Release(KeyCode.W);
        Host.Frames(60);
        Assert.Equal(0, camera.lookOffset);
        Host.Hold(KeyCode.S);
        Host.Frames(60);
        Assert.Equal(-3, camera.lookOffset);
    }

    /// <summary>
    /// Counts the Interact calls it receives and ignores the argument.
    /// </summary>
    class Counter : InteractiveObject
    {
        public int count;
        public override void Interact(int x) { count++; }
    }

    /// <summary>
    /// The zone is made at the origin with a 3-unit box, so it covers x from -1.5 to 1.5, where the
    /// hero spawns. The Counter shares the trigger's ID, and its own position does not matter.
    /// </summary>
    static Counter InteractiveTrigger<T>(int id) where T : Trigger
    {
        var zone = new GameObject("Trigger") { tag = "InteractiveTrigger" };
        var box = zone.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(3, 3, 3);
        zone.AddComponent<T>().ID = id;
        var counter = new GameObject("Target").AddComponent<Counter>();
        counter.ID = id;
        return counter;
    }

    static void PressE()
    {
        Host.Press(KeyCode.E);
        // Counts are read only after two frames, not in the frame of the press.
        Host.Frames(2);
    }

    // A9: E inside an interactive trigger reaches every InteractiveObject of its ID.
    [Fact]
    public void InteractReachesObjectsOfTheTriggerID()
    {
        Counter counter = null, other = null;
        Scene.Level(() =>
        {
            counter = InteractiveTrigger<Trigger>(4);
            other = new GameObject("Other").AddComponent<Counter>();
            // ID 5 differs from the trigger's 4, so this counter must stay at 0.
            other.ID = 5;
        });

        PressE();
        Assert.Equal(1, counter.count);
        Assert.Equal(0, other.count);
    }

    // A9: vine triggers answer only Nature; computer triggers only Ada.
    [Fact]
    public void HeroOnlyTriggersAnswerTheirHero()
    {
        Counter vine = null, computer = null;
        var player = Scene.Level(() =>
        {
            vine = InteractiveTrigger<VineNature>(1);
            computer = InteractiveTrigger<BasePcTrigger>(2);
            // At x = 10 the computer zone spans 8.5 to 11.5, which does not overlap the vine zone
            // at the origin.
            Object.FindObjectOfType<BasePcTrigger>().transform.position = new Vector3(10, 0, 0);
        });

        PressE();
        Assert.Equal(1, vine.count);
        Host.Press(KeyCode.Q);
        Host.Frames(3);
        PressE();
        // After Q, Ada stands in the vine zone, and her press must not count.
        Assert.Equal(1, vine.count);

        // Moving Ada to x = 10 puts her inside the computer zone and outside the vine zone.
        player.ada.transform.position = new Vector3(10, 0, 0);
        Host.Frames(3);
        PressE();
        Assert.Equal(1, computer.count);
        Host.Press(KeyCode.Q);
        Host.Frames(3);
        // Nature takes Ada's place at x = 10, so she is in the computer zone, and her press must
        // not count.
        PressE();
        Assert.Equal(1, computer.count);
    }
}

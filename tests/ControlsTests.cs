/*
 * Checks that InputManager's default bindings turn keys driven through Host into the command names
 * a CommandProbe records for each frame, for the keyboard player and for a pad on joystick 2.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ControlsTests
{
    /// <summary>
    /// Advances one frame and returns the commands the probe recorded in that frame, its last
    /// entry.
    /// </summary>
    static List<string> Frame(CommandProbe probe)
    {
        Host.Frame();
        return probe.frames[probe.frames.Count - 1];
    }

    // A1: the default keys turn held and pressed keys into Commands, keeping what was saved before; a second
    // player's pad gives its commands from joystick 2's buttons.
    [Fact]
    public void DefaultKeysGiveTheirCommands()
    {
        Scene.Empty();
        PlayerPrefs.SetInt("Ada_Fire1", 1);
        var input = new InputManager();
        input.InitDefault();
        // InitDefault keeps a value that was already saved under Ada_Fire1.
        Assert.Equal(1, PlayerPrefs.GetInt("Ada_Fire1"));
        input.LoadDefault(0);
        input.LoadKeys(0);
        var probe = new GameObject("Probe").AddComponent<CommandProbe>();
        probe.input = input;

        Host.Hold(KeyCode.D);
        // On the first held frame D gives both right2 and right1, then only right2 while held, so
        // right1 marks the press and right2 the hold.
        Assert.Equal(new[] { "right2", "right1" }, Frame(probe));
        Assert.Equal(new[] { "right2" }, Frame(probe));
        Host.Release(KeyCode.D);
        Assert.Empty(Frame(probe));

        var expected = new Dictionary<KeyCode, string[]>
        {
            [KeyCode.A] = new[] { "left2", "left1" }, [KeyCode.LeftArrow] = new[] { "left2", "left1" },
            [KeyCode.W] = new[] { "up2", "up1" }, [KeyCode.S] = new[] { "down2", "down1" },
            [KeyCode.Space] = new[] { "jump" }, [KeyCode.E] = new[] { "interact" }, [KeyCode.Q] = new[] { "forward" },
            [KeyCode.Mouse0] = new[] { "fire1" }, [KeyCode.F] = new[] { "fire1" }, [KeyCode.LeftShift] = new[] { "skill2" },
            [KeyCode.Return] = new[] { "start" }, [KeyCode.Tab] = new[] { "select" },
        };
        foreach (var pair in expected)
        {
            Host.Press(pair.Key);
            Assert.Equal(pair.Value, Frame(probe));
            // A press lasts one frame, so the next frame records nothing.
            Assert.Empty(Frame(probe));
        }

        probe.input = new InputManager();
        probe.input.InitDefault();
        probe.input.LoadDefault(2);
        probe.input.LoadKeys(2);
        // Device 2 reads joystick 2's buttons: its Button0 gives fire1, while joystick 1's Button0
        // gives nothing.
        probe.device = 2;
        Host.Press(KeyCode.Joystick2Button0);
        Assert.Equal(new[] { "fire1" }, Frame(probe));
        Host.Press(KeyCode.Joystick1Button0);
        Assert.Empty(Frame(probe));
    }
}

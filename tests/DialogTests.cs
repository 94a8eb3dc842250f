using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class DialogTests
{
    static DialogInitializer initializer;
    static DialogManager manager;
    static GameObject box;
    static TextMeshProUGUI npc, phrase;

    /// <summary>
    /// A Dialog for one character, with one DialogText per phrase in the given order; the fields
    /// are set by name through Level.Set.
    /// </summary>
    static Dialog Line(string name, params string[] phrases)
    {
        var dialog = new Dialog();
        Level.Set(dialog, "nameNpc", name);
        Level.Set(dialog, "phrases", phrases.Select(p => { var t = new DialogText(); Level.Set(t, "phrase", p); return t; }).ToArray());
        return dialog;
    }

    /// <summary>The dialog box and its trigger (x 3 to 7), with two characters' lines, added to the level.</summary>
    static void Dialog(bool repeat)
    {
        var canvas = new GameObject("DialogCanvas");
        manager = canvas.AddComponent<DialogManager>();
        manager.repeat = repeat;
        box = Level.Child(canvas, "DialogBox");
        npc = Level.Child(box, "Name").AddComponent<TextMeshProUGUI>();
        phrase = Level.Child(box, "Text").AddComponent<TextMeshProUGUI>();
        Level.Set(manager, "nameNPC", npc);
        Level.Set(manager, "text", phrase);
        Level.Set(manager, "dialogBox", box);
        // The box starts hidden; only a started dialog shows it.
        box.SetActive(false);

        var trigger = new GameObject("DialogTrigger");
        trigger.transform.position = new Vector3(5, 1, 0);
        var collider = trigger.AddComponent<BoxCollider>();
        collider.size = new Vector3(4, 2, 4);
        collider.isTrigger = true;
        initializer = trigger.AddComponent<DialogInitializer>();
        initializer.manager = manager;
        // The one-second delay that the tests wait out with Host.Seconds(1) before the dialog
        // shows.
        initializer.cdToAtive = 1;
        Level.Set(initializer, "dialog", new[] { Line("Pharos", "Olá!", "Tudo bem?"), Line("B316", "Vamos.") });
    }

    /// <summary>
    /// Holds the key for that many frames, then runs 10 frames with no key so the hero has stopped
    /// before the asserts.
    /// </summary>
    static void Walk(KeyCode key, int frames)
    {
        Host.Hold(key);
        Host.Frames(frames);
        Host.Release(key);
        Host.Frames(10);
    }

    static void Return()
    {
        // One press and one frame: each call moves the dialog on by exactly one phrase.
        Host.Press(KeyCode.Return);
        Host.Frame();
    }

    static bool Shows(string name, string text) => box.activeSelf && npc.text == name && phrase.text == text;

    // C1: walking into the trigger starts the dialog after its delay (players frozen, time stopped); Return
    // shows the next phrase and the next character's; after the last the box closes and play resumes.
    [Fact]
    public void DialogShowsPhrasesInOrderAndCloses()
    {
        var player = Scene.Level(() => Dialog(false));
        Walk(KeyCode.D, 40);
        // After 40 frames of D the hero is past x 3 and inside the trigger. The delay has not run
        // yet, so the dialog is off and play goes on (state 1).
        Assert.True(player.nature.transform.position.x > 3);
        Assert.False(manager.dialogActive);
        Assert.Equal(1, player.state);

        Host.Seconds(1);
        Assert.True(manager.dialogActive);
        Assert.True(Shows("Pharos", "Olá!"));
        // State 0 and a time scale of 0: the players are frozen and time is stopped while the
        // dialog shows.
        Assert.Equal(0, player.state);
        Assert.Equal(0, Time.timeScale);

        // Return still advances the dialog while the time scale is 0.
        Return();
        Assert.True(Shows("Pharos", "Tudo bem?"));
        Return();
        Assert.True(Shows("B316", "Vamos."));
        Return();
        Assert.False(box.activeSelf);
        // A non-repeating dialog's manager is destroyed when the dialog closes, and a destroyed
        // object compares false.
        Assert.False(manager);
        Assert.Equal((1, 1f), (player.state, Time.timeScale));
    }

    // C1: a repeating dialog closes and starts over from its first phrase when the hero comes back; no
    // new start while the hero stays inside.
    [Fact]
    public void RepeatingDialogRestarts()
    {
        var player = Scene.Level(() => Dialog(true));
        Walk(KeyCode.D, 40);
        Host.Seconds(1);
        Return();
        Return();
        Return();
        Assert.False(box.activeSelf);
        // A repeating dialog's manager stays after it closes.
        Assert.True(manager);
        Assert.Equal((1, 1f), (player.state, Time.timeScale));
        // Two more seconds with the hero still inside must not start the dialog again.
        Host.Seconds(2);
        Assert.False(manager.dialogActive);

        // Out to the left and back in: this new entry starts the dialog over from its first
        // phrase.
        Walk(KeyCode.A, 40);
        Walk(KeyCode.D, 40);
        Host.Seconds(1);
        Assert.True(Shows("Pharos", "Olá!"));
        Assert.Equal(0, Time.timeScale);
    }

    // C1: a dialog whose scene starts with no UIManager adds one and still closes; once its manager is gone, a
    // repeating initializer or an AccessibleDialog with no manager starts nothing and play goes on.
    [Fact]
    public void DialogRunsWithoutUIManagerAndStartsNothingWithoutItsManager()
    {
        var player = Scene.Level();
        Object.Destroy(Object.FindObjectOfType<UIManager>());
        // Destroy takes effect at the end of the frame, so one frame runs before the dialog is
        // built.
        Host.Frame();
        Dialog(false);
        initializer.gameObject.AddComponent<AccessibleDialog>();
        Walk(KeyCode.D, 40);
        Host.Seconds(1);
        Return();
        Return();
        Return();
        Assert.False(manager);
        // Closing the dialog added a UIManager to the scene.
        Assert.True(Object.FindObjectOfType<UIManager>());

        // The manager is gone now, so this repeated entry must start nothing and leave play
        // running.
        initializer.repeat = true;
        Walk(KeyCode.A, 40);
        Walk(KeyCode.D, 40);
        Host.Seconds(1);
        Assert.True(initializer);
        Assert.Equal((1, 1f), (player.state, Time.timeScale));
    }

    /// <summary>The main menu, holding the GameManager prefab: Libras pressed On there (or left Off), then Play loads
    /// the level, where the dialog's trigger has its Libras videos. Returns the Libras panel.</summary>
    static GameObject FromTheMenu(bool libras)
    {
        MenuTests.Menu();
        // Builds the level when Play loads it: the plain level, the dialog, and two Libras clips
        // on its trigger, one for each of the first character's phrases.
        Host.Scenes[Level.Scene] = () =>
        {
            Level.Build();
            Dialog(false);
            var videos = initializer.gameObject.AddComponent<VideoManager>();
            videos.videoClip = new[] { new VideoClip { name = "ola" }, new VideoClip { name = "tudo-bem" } };
        };
        // main[2] is the Libras button and main[0] is Play.
        if (libras) MenuTests.Click(MenuTests.main[2]);
        MenuTests.Click(MenuTests.main[0]);
        Host.Frames(30);                      // the heroes land
        // The Libras panel is child 0 of the GameManager kept from the menu.
        return GameObject.FindGameObjectWithTag("GameManager").transform.GetChild(0).gameObject;
    }

    // C2: Libras turned on with the main menu's button lasts into the level on the kept GameManager: entering the
    // dialog's trigger shows the Libras panel and plays the first clip; Return plays the next; the panel hides
    // when the dialog closes.
    [Fact]
    public void LibrasChosenInTheMenuPlaysWithTheLevelsDialog()
    {
        var panel = FromTheMenu(true);
        var player = panel.GetComponent<VideoPlayer>();
        Assert.False(panel.activeSelf);

        Walk(KeyCode.D, 40);
        // The panel shows and the first clip plays as soon as the hero enters the trigger, before
        // the dialog's delay has run.
        Assert.True(panel.activeSelf);
        Assert.Equal("ola", player.clip.name);
        Assert.True(player.isPlaying);
        // The panel's RawImage takes a texture named like the current clip.
        Assert.Equal("ola", panel.GetComponent<RawImage>().texture.name);

        // After the delay, the first Return moves to the second phrase and to its clip.
        Host.Seconds(1);
        Return();
        Assert.Equal("tudo-bem", player.clip.name);
        Assert.True(player.isPlaying);
        // Two more Returns: one to the second character's line, then one that closes the dialog
        // and hides the panel.
        Return();
        Return();
        Assert.False(panel.activeSelf);
    }

    // C2: with Libras left off in the menu, the dialog shows no panel and plays nothing.
    [Fact]
    public void LibrasLeftOffShowsNoPanel()
    {
        var panel = FromTheMenu(false);
        Walk(KeyCode.D, 40);
        Host.Seconds(1);
        Assert.True(manager.dialogActive);
        Assert.False(panel.activeSelf);
        // Nothing was given to the player, so its clip stays null.
        Assert.Null(panel.GetComponent<VideoPlayer>().clip);
    }
}

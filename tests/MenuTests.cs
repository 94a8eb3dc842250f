using System.Linq;
using DuloGames.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Set by Menu() and shared by the helpers and tests below.
    /// </summary>
    static MenuManagerOld menu;
    internal static MenuButtonOld[] main;
    static MenuButtonOld[] settings, credits, instructions;

    /// <summary>The main menu scene: the manager (with its AudioSource; unless left out, when the first button makes
    /// one), the GameManager prefab (with the UIManager) and four tagged canvases of buttons.</summary>
    internal static void Menu(bool manager = true)
    {
        Scene.Empty("MainMenu");
        // Without this, no manager exists until a button makes one, and that manager has no
        // AudioSource.
        if (manager)
        {
            var go = new GameObject("MenuManager");
            go.AddComponent<AudioSource>();
            go.AddComponent<MenuManagerOld>();
        }
        Level.Manager();
        // Button indices follow label order, so this menu's maxIndex is 5; settings has nine
        // buttons, so its maxIndex is 8.
        main = Canvas("MenuCanvas1", "Jogar", "Configurações", "Libras: Off", "Créditos", "Instruções", "Sair");
        // Canvas sets each button's scene to its label, so the play button is pointed at "Level"
        // here.
        main[0].GetComponent<UILoadScene>().m_Scene = "Level";
        settings = Canvas("MenuCanvas2", "Fase1", "Fase2", "Fase3", "Fase4", "Fase5", "Fase6", "Fase7", "Fase8", "Voltar");
        credits = Canvas("MenuCanvas3", "Voltar", "Site", "Sair");
        instructions = Canvas("MenuCanvas4", "Voltar", "Site", "Sair");
        // Two frames let the buttons start, and in the manager-less case make the manager, before
        // it is looked up.
        Host.Frames(2);
        menu = Object.FindObjectOfType<MenuManagerOld>();
    }

    static MenuButtonOld[] Canvas(string tag, params string[] labels)
    {
        // The canvas tag doubles as its name.
        var canvas = new GameObject(tag) { tag = tag };
        canvas.AddComponent<Canvas>();
        return labels.Select((label, i) =>
        {
            var go = Level.Child(canvas, label);
            go.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 40);
            go.AddComponent<Animator>();
            go.AddComponent<UIHighlightTransition>();
            var button = go.AddComponent<MenuButtonOld>();
            button.index = i;
            go.AddComponent<MenuAnimatorFunctionsOld>();
            go.AddComponent<UILoadScene>().m_Scene = label;
            // The label lives in a child Text, which is where the Libras button writes its On and
            // Off state.
            Level.Child(go, "Text").AddComponent<Text>().text = label;
            return button;
        }).ToArray();
    }

    /// <summary>
    /// The axis is set back to 0 and a frame passes, so each call counts as one fresh push. Held
    /// for 5 frames it still moves one step.
    /// </summary>
    static void Axis(string axis, float value, int frames = 1)
    {
        Host.SetAxis(axis, value);
        Host.Frames(frames);
        Host.SetAxis(axis, 0);
        Host.Frame();
    }

    /// <summary>Host's part: the "Pressed" clip of the selected, pressed button calls ExecuteMenuButton.</summary>
    static void PressedClip()
    {
        // FindObjectsOfType skips inactive objects, so buttons on hidden canvases are left out.
        // The index check is still needed because every canvas reuses indices from 0.
        foreach (var b in Object.FindObjectsOfType<MenuButtonOld>())
            if (b.index == menu.index && b.GetComponent<Animator>().GetBool("Pressed"))
                b.GetComponent<MenuAnimatorFunctionsOld>().ExecuteMenuButton();
        Host.Frame();
    }

    static void Submit()
    {
        Host.SetAxis("Submit", 1);
        Host.Frame();
        Host.SetAxis("Submit", 0);
        PressedClip();
    }

    /// <summary>Host's part: the mouse enters the button and goes down on it.</summary>
    internal static void Click(MenuButtonOld button)
    {
        button.OnPointerEnter(new PointerEventData());
        button.OnPointerDown(new PointerEventData());
        Host.Frame();
        PressedClip();
    }

    static bool Highlighted(MenuButtonOld b) =>
        b.GetComponent<Animator>().GetBool("Selected") && b.GetComponent<UIHighlightTransition>().IsSelected;

    // B2: the Vertical axis moves the selection with wrap-around, the selected button highlights, Submit
    // presses it: settings opens, its back button returns, and play loads the level.
    [Fact]
    public void MainMenuNavigatesAndPressesButtons()
    {
        Menu();
        Assert.True(main[0].gameObject.activeInHierarchy);
        Assert.False(settings[0].gameObject.activeInHierarchy || credits[0].gameObject.activeInHierarchy
            || instructions[0].gameObject.activeInHierarchy);
        Assert.Equal(5, menu.maxIndex);
        Assert.True(Highlighted(main[0]));

        // Up from 0 wraps to maxIndex 5.
        Axis("Vertical", 1);
        Assert.Equal(5, menu.index);
        Assert.True(Highlighted(main[5]));
        Assert.False(Highlighted(main[0]));
        // Down from 5 wraps to 0.
        Axis("Vertical", -1);
        Assert.Equal(0, menu.index);
        Axis("Vertical", -1, 5);
        Assert.Equal(1, menu.index);

        // Index 1 is "Configurações", which opens settings.
        Submit();
        Assert.False(main[0].gameObject.activeInHierarchy);
        Assert.True(settings[0].gameObject.activeInHierarchy);
        Assert.Equal(MenuManagerOld.State.Settings, menu.state);
        Assert.Equal((0, 8), (menu.index, menu.maxIndex));

        // Up from 0 wraps to 8, "Voltar".
        Axis("Vertical", 1);
        Submit();
        Assert.True(main[0].gameObject.activeInHierarchy);
        Assert.False(settings[0].gameObject.activeInHierarchy);
        Assert.Equal(MenuManagerOld.State.Main, menu.state);
        Assert.Equal((0, 5), (menu.index, menu.maxIndex));

        // Index 0 is "Jogar", which was pointed at "Level".
        Submit();
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
    }

    // B2: mouse enter selects and mouse down presses; Libras toggles with the button's text; credits and
    // instructions open and go back; credits opens the site; quit quits; a settings level loads.
    [Fact]
    public void MenuButtonsDoTheirActions()
    {
        Menu();
        var uiManager = Object.FindObjectOfType<UIManager>();
        var librasText = main[2].GetComponentInChildren<Text>();
        Click(main[2]);
        Assert.True(menu.libras && uiManager.showLibras);
        Assert.Equal("Libras: On", librasText.text);
        Click(main[2]);
        Assert.False(menu.libras || uiManager.showLibras);
        Assert.Equal("Libras: Off", librasText.text);

        Click(main[3]);
        Assert.True(credits[0].gameObject.activeInHierarchy);
        Assert.False(main[0].gameObject.activeInHierarchy);
        // Credits has three buttons, so maxIndex is 2.
        Assert.Equal((MenuManagerOld.State.Credits, 2), (menu.state, menu.maxIndex));
        Click(credits[1]);
        Assert.Single(Host.OpenedURLs);
        Click(credits[0]);
        Assert.True(main[0].gameObject.activeInHierarchy);
        Assert.False(credits[0].gameObject.activeInHierarchy);

        Click(main[4]);
        Assert.True(instructions[0].gameObject.activeInHierarchy);
        Assert.Equal(MenuManagerOld.State.Instruction, menu.state);
        Click(instructions[0]);
        Assert.True(main[0].gameObject.activeInHierarchy);
        Assert.Equal(MenuManagerOld.State.Main, menu.state);

        Assert.False(Host.QuitRequested);
        Click(main[5]);
        Assert.True(Host.QuitRequested);

        Click(main[1]);
        // Settings[2] is "Fase3", and its scene is its own label.
        Click(settings[2]);
        Assert.Equal("Fase3", SceneManager.GetActiveScene().name);
    }

    // B2: a menu whose manager a button made (no AudioSource) still presses its buttons, by mouse or Submit,
    // silently; the pressed clip's sound event plays nothing.
    [Fact]
    public void ManagerMadeByAButtonPressesSilently()
    {
        Menu(false);
        Assert.Null(menu.audioSource);
        Click(main[1]);
        // With no AudioSource, the sound event must not throw.
        main[1].GetComponent<MenuAnimatorFunctionsOld>().PlaySound(new AudioClip());
        Assert.True(settings[0].gameObject.activeInHierarchy);
        // Up from 0 wraps to settings' "Voltar" at index 8.
        Axis("Vertical", 1);
        Submit();
        Assert.True(main[0].gameObject.activeInHierarchy);
    }

    // B3: the Vertical axis moves the controller's index with wrap-around, one step per push.
    [Fact]
    public void ButtonControllerIndexWrapsAround()
    {
        Scene.Empty("MainMenu");
        var controller = new GameObject("Panel").AddComponent<MenuButtonControllerOld>();
        Level.Set(controller, "maxIndex", 2);
        Host.Frame();
        Axis("Vertical", 1);
        // With maxIndex 2, up from 0 wraps to 2, down from 2 wraps to 0, and a 5-frame hold moves
        // only one step, 0 to 1.
        Assert.Equal(2, controller.index);
        Axis("Vertical", -1);
        Assert.Equal(0, controller.index);
        Axis("Vertical", -1, 5);
        Assert.Equal(1, controller.index);
    }

    // B4: the loader loads its scene at start and hides the cursor; the level's SceneInfo puts the
    // GameManager in its running state.
    [Fact]
    public void LevelLoaderLoadsItsSceneAndSceneInfoSetsTheState()
    {
        Scene.Empty("Loading");
        // Registered so that loading Level.Scene can build the level.
        Host.Scenes[Level.Scene] = Level.Build;
        // Made visible first, so hiding it is something the loader must do.
        Cursor.visible = true;
        new GameObject("LevelLoader").AddComponent<LevelLoader>().scene = Level.Scene;
        Host.Frame();
        Assert.Equal(Level.Scene, SceneManager.GetActiveScene().name);
        Assert.False(Cursor.visible);
        Assert.Equal(1, Object.FindObjectOfType<GameManager>().state);
    }

    // B5: with no health left the game over screen resets the player's lives and health and returns to
    // the main menu after 3 s.
    [Fact]
    public void GameOverResetsThePlayerAndReturnsToTheMenu()
    {
        var player = Scene.Level();
        Host.Scenes["GameOver"] = () => new GameObject("GameOver").AddComponent<GameOver>();
        player.lives = 0;
        player.health = 0;
        Host.Frames(3);
        Assert.Equal("GameOver", SceneManager.GetActiveScene().name);
        Assert.Equal((3, 6), (player.lives, player.health));
        // At 2.8 s the screen is still up, and at 3.1 s it has gone, which brackets the 3 s delay.
        Host.Seconds(2.8f);
        Assert.Equal("GameOver", SceneManager.GetActiveScene().name);
        Host.Seconds(0.3f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    // B5: a key on the game over screen returns to the main menu at once.
    [Fact]
    public void GameOverLeavesOnAnyKey()
    {
        Scene.Empty("GameOver");
        new GameObject("GameOver").AddComponent<GameOver>();
        Host.Frames(5);
        Assert.Equal("GameOver", SceneManager.GetActiveScene().name);
        // Any key works; K has no other binding in these tests.
        Host.Press(KeyCode.K);
        Host.Frame();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    // B6: the credits text scrolls upwards at its speed.
    [Fact]
    public void TextCrawlerScrollsUp()
    {
        Scene.Empty("Credits");
        var crawler = new GameObject("Credits").AddComponent<TextCrawler>();
        Host.Seconds(1);
        // One second at the crawler's speed moves it from 0 to 20 in y, while x does not change.
        Assert.Equal(20, crawler.transform.position.y, 3);
        Assert.Equal(0, crawler.transform.position.x, 3);
    }
}

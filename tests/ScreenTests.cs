using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ScreenTests
{
    // B1: the start screen waits for any key, then loads the main menu.
    [Fact]
    public void StartScreenLoadsMainMenuOnAnyKey()
    {
        Scene.Empty("StartScreen");
        new GameObject("StartScreen").AddComponent<StartScreen>();
        // Ten frames with no input must leave the start screen in place.
        Host.Frames(10);
        Assert.Equal("StartScreen", SceneManager.GetActiveScene().name);

        Host.Press(KeyCode.K);
        // The main menu must be active one frame after the key press.
        Host.Frame();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }
}

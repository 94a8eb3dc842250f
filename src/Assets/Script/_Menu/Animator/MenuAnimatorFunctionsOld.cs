/*
 * Holds animation-event and button handlers for the menu driven by MenuManagerOld. PlaySound plays
 * a clip through the manager's audio source. ExecuteMenuButton acts on the MenuButtonOld on this
 * object, based on the manager's current screen state and that button's index. Screen changes
 * activate one of four objects: the main canvas or the settings, credits or instruction panel.
 * ChangeMenuScreen then stores the new state and resets the manager's selection index and upper
 * bound. Other entries load a scene through UILoadScene, call LibrasEnabled, open an external web
 * page or call Sair.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DuloGames.UI;

public class MenuAnimatorFunctionsOld : MonoBehaviour
{
    [SerializeField]
    private MenuManagerOld menuManager;


    private void Start()
    {
        // Replaces any manager assigned in the Inspector with the first MenuManagerOld found in
        // the scene.
        menuManager = FindObjectOfType<MenuManagerOld>();
    }

    /// <summary>
    /// When set, the next PlaySound call plays nothing and clears the flag, so exactly one sound is
    /// skipped.
    /// </summary>
    public bool disableOnce = false;

    public void PlaySound(AudioClip sound)
    {
        if (!disableOnce)
        {
            if (menuManager.audioSource != null)
            {
                menuManager.audioSource.PlayOneShot(sound);
            }
        }
        else
        {
            disableOnce = false;
        }

    }

    public void ExecuteMenuButton()
    {
        // Objects without a MenuButtonOld ignore the event.
        if (GetComponent<MenuButtonOld>() == null)
            return;

        if (menuManager.state == MenuManagerOld.State.Main)
        {
            // Main
            switch (GetComponent<MenuButtonOld>().index)
            {
                case 0:
                    // Requires a UILoadScene component on this same object.
                    GetComponent<UILoadScene>().LoadScene();
                    break;
                case 1:
                    menuManager.mainCanvas.SetActive(false);
                    menuManager.settingsPanel.SetActive(true);
                    menuManager.creditsPanel.SetActive(false);
                    menuManager.instructionPanel.SetActive(false);
                    ChangeMenuScreen(MenuManagerOld.State.Settings);
                    break;
                case 2:
                    // LibrasEnabled is called on the manager, then this button's own SwitchButton
                    // runs.
                    menuManager.GetComponent<MenuManagerOld>().LibrasEnabled();
                    GetComponent<MenuButtonOld>().SwitchButton();
                    break;
                case 3:
                    menuManager.mainCanvas.SetActive(false);
                    menuManager.settingsPanel.SetActive(false);
                    menuManager.creditsPanel.SetActive(true);
                    menuManager.instructionPanel.SetActive(false);
                    ChangeMenuScreen(MenuManagerOld.State.Credits);
                    break;
                case 4:
                    menuManager.mainCanvas.SetActive(false);
                    menuManager.settingsPanel.SetActive(false);
                    menuManager.creditsPanel.SetActive(false);
                    menuManager.instructionPanel.SetActive(true);
                    ChangeMenuScreen(MenuManagerOld.State.Instruction);
                    break;
                case 5:
                    menuManager.Sair();
                    break;
            }
        }
        else if (menuManager.state == MenuManagerOld.State.Settings)
        {
            // Settings
            switch (GetComponent<MenuButtonOld>().index)
            {
                // In Settings, every index from 0 to 7 loads a scene in the same way; only index 8
                // returns to Main.
                case 0:
                    GetComponent<UILoadScene>().LoadScene();
                    break;
                case 1:
                    GetComponent<UILoadScene>().LoadScene();
                    break;
                case 2:
                    GetComponent<UILoadScene>().LoadScene();
                    break;
                case 3:
                    GetComponent<UILoadScene>().LoadScene();
                    break;
                case 4:
                    GetComponent<UILoadScene>().LoadScene();
                    break;
                case 5:
                    GetComponent<UILoadScene>().LoadScene();
                    break;
                case 6:
                    GetComponent<UILoadScene>().LoadScene();
                    break;
                case 7:
                    GetComponent<UILoadScene>().LoadScene();
                    break;
                case 8:
                    menuManager.mainCanvas.SetActive(true);
                    menuManager.settingsPanel.SetActive(false);
                    menuManager.creditsPanel.SetActive(false);
                    menuManager.instructionPanel.SetActive(false);
                    ChangeMenuScreen(MenuManagerOld.State.Main);
                    break;
            }
        }
        else if (menuManager.state == MenuManagerOld.State.Credits)
        {
            // Credits
            switch (GetComponent<MenuButtonOld>().index)
            {
                // Credits and Instruction use the same layout: 0 returns to Main, 1 opens an
                // external web page and 2 calls Sair.
                case 0:
                    menuManager.mainCanvas.SetActive(true);
                    menuManager.settingsPanel.SetActive(false);
                    menuManager.creditsPanel.SetActive(false);
                    menuManager.instructionPanel.SetActive(false);
                    ChangeMenuScreen(MenuManagerOld.State.Main);
                    break;
                case 1:
                    Application.OpenURL("https://studio.example/pharos/");
                    break;
                case 2:
                    menuManager.Sair();
                    break;
            }
        }
        else if (menuManager.state == MenuManagerOld.State.Instruction)
        {
            // Instructions
            switch (GetComponent<MenuButtonOld>().index)
            {
                case 0:
                    menuManager.mainCanvas.SetActive(true);
                    menuManager.settingsPanel.SetActive(false);
                    menuManager.creditsPanel.SetActive(false);
                    menuManager.instructionPanel.SetActive(false);
                    ChangeMenuScreen(MenuManagerOld.State.Main);
                    break;
                case 1:
                    Application.OpenURL("https://studio.example/pharos/");
                    break;
                case 2:
                    menuManager.Sair();
                    break;
            }
        }
    }

    /// <summary>
    /// FindObjectsOfType skips inactive objects, so after the panel switch it counts only buttons
    /// on the visible screen. The panels must therefore be switched before this call. Example: a
    /// screen with 9 active buttons gives maxIndex 8, and the selection returns to 0.
    /// </summary>
    private void ChangeMenuScreen(MenuManagerOld.State newState)
    {
        menuManager.state = newState;
        menuManager.maxIndex = FindObjectsOfType<MenuButtonOld>().Length - 1;
        menuManager.index = 0;
    }
}

/*
 * Keeps the shared state for an old main menu: the selected index, a one-shot submit flag and
 * whether libras display is on. Update reads the Vertical axis once per press and moves index with
 * wraparound between 0 and maxIndex. The buttons watch index and consume submited. Start finds or
 * creates a UIManager, syncs the libras setting to it, and shows only the main canvas among the
 * four tagged panels. maxIndex comes from the number of buttons under that canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class MenuManagerOld : MonoBehaviour
{
    private UIManager uiManager;
    public bool libras = false;


    bool keyDown = false;

	/// <summary>
	/// Set to 0 in Awake; selection is tracked through index.
	/// </summary>
	public int selectedButtonIndex;
    public int maxIndex, auxIndex;
    public int index;
    /// <summary>
    /// Set by Submit and cleared by the selected MenuButtonOld once it plays its press animation.
    /// </summary>
    public bool submited;
    private MenuButtonOld[] buttonList;
    public AudioSource audioSource;
    [SerializeField] private AudioClip selectedSound;
    [SerializeField] private AudioClip clickedSound;

    public GameObject mainCanvas;
    public GameObject settingsPanel;
    public GameObject creditsPanel;
    public GameObject instructionPanel;

    public State state;


	void Awake(){
		selectedButtonIndex = 0;
		index = 0;
		
		buttonList = FindObjectsOfType<MenuButtonOld>();

		audioSource = GetComponent<AudioSource>();

        state = State.Main;

	}

	// Use this for initialization
	void Start () 
	{
        if (FindObjectOfType<UIManager>() == null)
        {
            this.uiManager = new GameObject("UIManager").AddComponent<UIManager>();
        }

        else
        {
            this.uiManager = FindObjectOfType<UIManager>().GetComponent<UIManager>();
        }
        // Starts with libras off, which also hides its panel.
        LibrasEnabled(false);
        mainCanvas = GameObject.FindGameObjectWithTag("MenuCanvas1");
		settingsPanel = GameObject.FindGameObjectWithTag("MenuCanvas2");
		creditsPanel = GameObject.FindGameObjectWithTag("MenuCanvas3");
		instructionPanel = GameObject.FindGameObjectWithTag("MenuCanvas4");

		if (mainCanvas != null){
			mainCanvas.SetActive(true);
            // Example: four buttons under the main canvas give maxIndex 3, so index wraps through
            // 0..3. Without a main canvas maxIndex stays at its default.
            maxIndex = mainCanvas.GetComponentsInChildren<MenuButtonOld>().Length - 1 ;
        }

        if (settingsPanel != null)
        {
            settingsPanel.SetActive(false);
        }

        if (creditsPanel != null)
        {
            creditsPanel.SetActive(false);
        }
        if (instructionPanel != null)
        {
            instructionPanel.SetActive(false);
        }

    }

	/// <summary>
	/// Negative input moves down (index + 1) and positive moves up, both wrapping. Example: with
	/// maxIndex 3, index 3 moves to 0 and index 0 moves up to 3.
	/// </summary>
	public void MenuNav(int indexChange){
        Debug.LogError("Calling MenuNav");
		if(indexChange != 0){	
				
			if(audioSource != null){
				audioSource.PlayOneShot(selectedSound);
			}

			if (indexChange < 0){

                if(index < maxIndex){
					index += 1;
				}

				else {
					index = 0;
				}

			}
            
			else if(indexChange > 0){
				
				if(index > 0){
					index -= 1;
				}
				
				else{
					index = maxIndex;
				}

			}

        }
	}
	
	public void Sair (){
		Application.Quit();
	}

	public void Site ()	{
		Application.OpenURL("https://studio.example/game/");
	}

    public void ExecuteCommands()
    {

    }

    public void Interact()
    {
        Submit();
    }

	/// <summary>
	/// The sound plays only if an AudioSource was found in Awake.
	/// </summary>
	public void Submit(){
		submited = true;
		if(audioSource != null){
			audioSource.PlayOneShot(clickedSound);
		}
	}

    public enum State
    {
        Main,
        Settings,
        Credits,
        Instruction,
        Levels
    }

    /// <summary>
    /// Toggles the flag; turning it off also hides the UI manager's libras panel.
    /// </summary>
    public void LibrasEnabled()
    {
        libras = !libras;
        if (libras == false)
        {
            uiManager.HideLibrasPanel();
        }

        uiManager.showLibras = libras;
    }

    public void LibrasEnabled(bool value)
    {
        libras = value;
        if (libras == false)
        {
            uiManager.HideLibrasPanel();
        }

        uiManager.showLibras = libras;
    }

    private void Update()
    {
        // Pushed to the UI manager every frame, so this flag decides showLibras while the menu
        // runs.
        uiManager.showLibras = libras;

        // Same wraparound as MenuNav, applied once per press: keyDown blocks repeats until the
        // axis returns to zero.
        if (Input.GetAxis("Vertical") != 0)
        {
            if (keyDown == false)
            {
                if (Input.GetAxis("Vertical") < 0)
                {
                    if (index < maxIndex)
                    {
                        index += 1;
                    }

                    else
                    {
                        index = 0;
                    }

                }

                else if (Input.GetAxis("Vertical") > 0)
                {

                    if (index > 0)
                    {
                        index -= 1;
                    }

                    else
                    {
                        index = maxIndex;
                    }

                }
                keyDown = true;
            }

            
        }
        else
        {
            keyDown = false;
        }
    }



}

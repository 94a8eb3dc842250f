/*
 * Runs one entry in a keyboard- and pointer-driven menu whose selection and submit state live in a
 * shared MenuManagerOld. Each button compares its own index with the manager's index every frame
 * to drive its "Selected" animation and highlight. The selected button edge-detects the Submit
 * axis and forwards it to the manager. It then consumes the manager's submited flag to play a
 * one-frame "Pressed" state. Pointer hover selects the button and pointer press submits it.
 */
using DuloGames.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MenuButtonOld : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler
{
    public MenuManagerOld menuManager;
    [SerializeField] protected Animator animator;
    [SerializeField] public int index;
    [SerializeField] private bool selected;
    [SerializeField] private bool submited;
    [SerializeField] private AudioClip selectedSound;
    [SerializeField] private AudioClip clickedSound;

    [SerializeField] protected MenuAnimatorFunctionsOld animatorFunctions;

    public float borderMovement;

    protected RectTransform buttonRect;
    protected float initialWidth;


    /// <summary>
    /// Ensures a manager exists, creating an empty one if the scene has none, before any button
    /// reads it.
    /// </summary>
    private void Awake()
    {
        if (FindObjectOfType<MenuManagerOld>() == null)
        {
            this.menuManager = new GameObject("MenuManager").AddComponent<MenuManagerOld>();
        }

        else
        {
            this.menuManager = FindObjectOfType<MenuManagerOld>().GetComponent<MenuManagerOld>();
        }

    }

    public bool Submited
    {
        get { return submited; }
        set { submited = value; }
    }

    void Start()
    {
        menuManager = FindObjectOfType<MenuManagerOld>();
        animator = GetComponent<Animator>();
        animatorFunctions = GetComponent<MenuAnimatorFunctionsOld>();
        // Width multiplier applied each frame; 1 keeps the width recorded at Start.
        borderMovement = 1;
        buttonRect = GetComponent<RectTransform>();
        initialWidth = buttonRect.sizeDelta.x;
        
    }

    /// <summary>
    /// Both variants are built from the current label, and the one shown matches the manager's
    /// libras flag.
    /// </summary>
    internal void SwitchButton()
    {
        var offText = GetComponentInChildren<Text>().text.Replace("On", "Off");
        var onText = GetComponentInChildren<Text>().text.Replace("Off", "On");

        GetComponentInChildren<Text>().text = menuManager.libras ? onText : offText;

    }

    public void Submit()
    {
        submited = true;
    }

    /// <summary>
    /// Holding the Submit axis triggers only one submit until it is released.
    /// </summary>
    protected bool keyDown = false;
    public virtual void Update()
    {
        if (menuManager.index == index)
        {
            animator.SetBool("Selected", true);

            this.gameObject.GetComponent<UIHighlightTransition>().Select();
            if (Input.GetAxis("Submit") == 1)
            {
                if (!keyDown)
                {
                    menuManager.Submit();
                    keyDown = true;
                }
            }
            else
            {
                keyDown = false;
            }

            // Only the selected button consumes the manager's submit flag. It shows "Pressed" for
            // that frame and clears it on the next frame.
            if (menuManager.submited)
            {
                animator.SetBool("Pressed", true);
                menuManager.submited = false;
            }
            else
            {
                if (animator.GetBool("Pressed"))
                {
                    animator.SetBool("Pressed", false);
                    if (animatorFunctions != null)
                    {
                        // Tells the attached animator functions to skip their disable handling
                        // once after a press.
                        animatorFunctions.disableOnce = true;
                    }
                }
            }

        }
        else
        {
            animator.SetBool("Selected", false);
            this.gameObject.GetComponent<UIHighlightTransition>().Deselect();
        }

        if (borderMovement == 0)
        {
            Debug.LogError("borderMovement index "+index+": "+borderMovement);
        }
        // Reapplied every frame, so animating borderMovement animates the button width.
        buttonRect.sizeDelta = new Vector2(initialWidth * borderMovement, buttonRect.sizeDelta.y);

    }

    /// <summary>
    /// Hovering moves the shared selection here, and this button's next Update highlights it.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        menuManager.index = index;
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        menuManager.Submit();
    }
}

/*
 * Shows a message box when the scene starts and lets the Return key flip its visibility. The
 * single instance is cached in a static field.
 */
using UnityEngine;

public class MessageBox : MonoBehaviour {
    private static MessageBox messageBox;
    /// <summary>
    /// Mirrors the object's active state; Toogle flips it and applies it.
    /// </summary>
    private bool isShowing;

    void Start()
    {
        Instance().gameObject.SetActive(true);
        isShowing = true;
    }

    protected void Update()
    {
        if(Input.GetKeyDown(KeyCode.Return))
        {
            // Goes through Instance() so the toggle targets the cached box, whichever object
            // receives the key.
            Instance().Toogle();
        }
    }

    public void Toogle()
    {
        isShowing = !isShowing;
        Instance().gameObject.SetActive(isShowing);
    }

    public static MessageBox Instance()
    {
        if (!messageBox)
        {
            messageBox = FindObjectOfType(typeof(MessageBox)) as MessageBox;
        }

        return messageBox;
    }

    public static void Activate()
    {

    }
}

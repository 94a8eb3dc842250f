/*
 * Shows a two-line success message for a chosen number of seconds. The scene's only SuccessMessage
 * is cached in a static field and hidden in Start. ShowMessage writes both texts, activates the
 * object and starts a coroutine that hides it once the duration passes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SuccessMessage : MonoBehaviour
{
    public Text textUp;
    public Text textDown;

    private static SuccessMessage successMessage;
    private void Start()
    {
        Instance().gameObject.SetActive(false);
    }

    public static SuccessMessage Instance()
    {
        // Under Unity's bool conversion, a destroyed component counts as missing and is looked up
        // again.
        if (!successMessage)
        {
            successMessage = FindObjectOfType(typeof(SuccessMessage)) as SuccessMessage;
        }

        return successMessage;
    }

    private void Update()
    {
        Debug.Log(Instance());
    }

    void SetMessage(string messageUp, string messageDown)
    {
        textUp.text = messageUp;
        textDown.text = messageDown;
    }

    public static void ShowMessage(string messageUp, string messageDownn, float duration)
    {
        Debug.Log(messageUp + " " + messageDownn + " " + duration);
        // Reads the static field directly, so Instance() must already have assigned it, which
        // Start does.
        successMessage.gameObject.SetActive(true);


        successMessage.SetMessage(messageUp, messageDownn);
        // The coroutine needs this object active, which it is at this point. WaitForSeconds counts
        // scaled time, so a paused game keeps the message on screen.
        successMessage.StartCoroutine(successMessage.ActiveMessageForDuration(duration));
    }

    void Activate()
    {
        gameObject.SetActive(true);
    }

    void Deactivate()
    {
        gameObject.SetActive(false);
    }

    public IEnumerator ActiveMessageForDuration(float duration)
    {
        Activate();
        yield return new WaitForSeconds(duration);
        Deactivate();
    }
}

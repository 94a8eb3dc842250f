/*
 * Shows a two-line failure message for a set time. A static field caches the single instance found
 * in the scene. Start hides it, and the static ShowMessage fills the texts, activates it and runs
 * a coroutine that hides it again after the duration.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FailMessage : MonoBehaviour
{
    public Text textUp;
    public Text textDown;

    private static FailMessage failMessage;
    private void Start()
    {
        Instance().gameObject.SetActive(false);
    }

    public static FailMessage Instance()
    {
        // Unity's bool conversion treats a destroyed component as missing, so a destroyed instance
        // causes a new search.
        if (!failMessage)
        {
            failMessage = FindObjectOfType(typeof(FailMessage)) as FailMessage;
        }

        return failMessage;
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
        // Uses the cached field directly, so Instance() must have run first (Start does this) or
        // failMessage is null.
        failMessage.gameObject.SetActive(true);


        failMessage.SetMessage(messageUp, messageDownn);
        // The coroutine runs on this component, which needs its object active. WaitForSeconds uses
        // scaled time, so while Time.timeScale is 0 the message stays up.
        failMessage.StartCoroutine(failMessage.ActiveMessageForDuration(duration));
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

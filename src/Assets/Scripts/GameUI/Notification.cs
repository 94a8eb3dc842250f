/*
 * Displays a two-line notification for a given time. The scene's single instance is cached
 * statically and hidden on Start. ShowMessage then sets both texts, activates it and starts a
 * coroutine that deactivates it after the duration.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Notification : MonoBehaviour
{
    public Text textUp;
    public Text textDown;

    private static Notification notification;
    private void Start()
    {
        Instance().gameObject.SetActive(false);
    }

    public static Notification Instance()
    {
        // A destroyed instance compares as false under Unity's bool conversion, which triggers a
        // fresh FindObjectOfType.
        if (!notification)
        {
            notification = FindObjectOfType(typeof(Notification)) as Notification;
        }

        return notification;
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
        // Relies on the static field already being set by Instance(), which Start calls; before
        // that it is null.
        notification.gameObject.SetActive(true);


        notification.SetMessage(messageUp, messageDownn);
        // The coroutine belongs to this component, so the object must be active, as the line above
        // ensures. Its WaitForSeconds uses scaled time, so a duration of 2 hides the message after
        // 2 unpaused seconds.
        notification.StartCoroutine( notification.ActiveMessageForDuration(duration) );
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

/*
 * Serializable holder for one dialog line, edited in a one-to-five-line text area and read through
 * GetPhrase.
 */
using UnityEngine;

[System.Serializable]
public class DialogText {
    [SerializeField]
    [TextArea(1, 5)]

    private string phrase;

    public string GetPhrase() { return phrase; }
}

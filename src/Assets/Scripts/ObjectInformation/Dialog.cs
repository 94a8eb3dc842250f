/*
 * Serializable data for one speaker: a name and an ordered array of phrases, exposed only through
 * two getters.
 */
using UnityEngine;

[System.Serializable]
public class Dialog {
    [SerializeField]
    private string nameNpc;

    [SerializeField]
    private DialogText[] phrases;

    public DialogText[] GetPhrases() { return phrases; }
	public string GetNameNPC() { return nameNpc; }
}

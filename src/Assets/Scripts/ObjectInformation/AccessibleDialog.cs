/*
 * Starts a dialog when the player walks into this volume. It switches the game manager to state 0
 * and passes this object's dialog array and its length to the DialogManager, which then runs the
 * conversation.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AccessibleDialog : MonoBehaviour
{
	[SerializeField]
	private GameObject GM;

	[SerializeField]
	private DialogManager manager;

	[SerializeField]
	private Dialog[] dialog;

	private int idx;

	public void Start()
	{
		GM = GameObject.FindGameObjectWithTag("GameManager");
	}

	public void Inicialize()
	{
		// Covers Inicialize running before Start has found the manager object.
		if (GM == null)
		{
			GM = GameObject.FindGameObjectWithTag("GameManager");
		}

		if (manager == null)
		{
			// With no DialogManager assigned, it returns before the game state changes.
			Debug.LogError("!!");
			return;
		}

		GM.GetComponent<GameManager>().ChangeState(0);
		manager.auxDialog = dialog;
		// The array length becomes the manager's end marker; three dialogs mean the last index is
		// 2.
		idx = dialog.Length;
		manager.dialogActive = true;
		manager.Inicialize(dialog, idx);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			Inicialize();
		}
	}
}

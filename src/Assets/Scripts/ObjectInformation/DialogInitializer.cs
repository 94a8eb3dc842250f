/*
 * Starts a dialog a set number of seconds after the player enters. The game manager is set to
 * state 0 and the DialogManager receives this object's dialogs. endDialog is set while the player
 * stays inside and cleared on exit, so a new entry only schedules again after the player has left.
 */
using UnityEngine;

public class DialogInitializer : MonoBehaviour
{
	[SerializeField]
	private GameManager GM;
	public DialogManager manager;

	public bool repeat;
	public int cdToAtive;
	public bool endDialog;

	[SerializeField]
	private Dialog[] dialog;

	public Dialog[] Dialog { get => dialog; set => dialog = value; }

	private int idx;

	UIManager uiManager;

	public void Start()
	{
		GM = FindObjectOfType<GameManager>();

		if (!FindObjectOfType<UIManager>())
		{
			// If the scene has no UIManager, one is added to the GameManager's object.
			uiManager = FindObjectOfType<GameManager>().gameObject.AddComponent<UIManager>();
		}
		else
		{
			uiManager = FindObjectOfType<UIManager>().GetComponent<UIManager>();
		}
	}

	public void Inicialize()
	{
		if (GM == null)
		{
			GM = FindObjectOfType<GameManager>();
		}

		// Without a manager, a non-repeating initializer removes itself, so it cannot fire again.
		if (manager == null)
		{
			if (!repeat)
			{
				Destroy(gameObject);
			}
			return;
		}

		GM.GetComponent<GameManager>().ChangeState(0);
		manager.auxDialog = dialog;
		// Passes the array length, which the manager uses to detect the last dialog.
		idx = dialog.Length;
		manager.dialogActive = true;
		manager.Inicialize(dialog, idx);



		if (manager == null)
		{
			Destroy(gameObject);
			return;
		}
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player") && !endDialog)
		{
			// Invoke counts scaled time, so cdToAtive 2 fires after 2 unpaused seconds; each entry
			// schedules its own call.
			Invoke("Inicialize", cdToAtive);
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			endDialog = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			endDialog = false;
		}
	}
}

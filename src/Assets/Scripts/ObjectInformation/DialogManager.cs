/*
 * Runs a paused, key-driven conversation. Inicialize stops time and shows the first phrase, and
 * each Return press shows the next. After the last phrase of the last dialog it either resets for
 * reuse (repeat) or restores time and destroys itself. Callers must set auxDialog to the same
 * array they pass in, because later dialogs are read from auxDialog.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DialogManager : MonoBehaviour
{
	[SerializeField]
	private GameManager GM;

	[SerializeField]
	private TextMeshProUGUI nameNPC;

	[SerializeField]
	private TextMeshProUGUI text;

	[SerializeField]
	private GameObject dialogBox;

	public bool repeat;

	private int idxBase;
	private int aux;
	private int count;

	private Dialog currentDialog;

	public Dialog[] auxDialog;

	public bool dialogActive;

	UIManager uiManager;

	private void Start()
	{
		// Adds a UIManager to the GameManager's object when the scene has none, so hiding the
		// panel later has a target.
		if (!FindObjectOfType<UIManager>())
		{
			uiManager = FindObjectOfType<GameManager>().gameObject.AddComponent<UIManager>();
		}
		else
		{
			uiManager = FindObjectOfType<UIManager>().GetComponent<UIManager>();
		}
		dialogActive = false;

	}

	public void Inicialize(Dialog[] dialog, int idx)
	{
		// At timeScale 0 Update still runs, so Return keeps working while the game is paused.
		Time.timeScale = 0;
		count = 0;
		// aux is not reset here. It is 0 on first use and after Restart, so the conversation
		// normally begins at the first dialog.
		currentDialog = dialog[aux];
		idxBase = idx;
		NextPhrase();
	}

	private void Update()
	{
		if (GM == null)
		{
			GM = FindObjectOfType<GameManager>();
		}

		// Input is read only while a caller has marked the dialog active.
		if (dialogActive)
		{
			if (Input.GetKeyDown(KeyCode.Return))
			{
				NextPhrase();
			}
		}
	}

	public void NextPhrase()
	{
		if (currentDialog == null)
		{
			return;
		}

		// After the last phrase, count is reset and control moves to the next dialog. A dialog
		// with no phrases is skipped at once.
		if(count == currentDialog.GetPhrases().Length)
		{
			currentDialog = null;
			count = 0;
			NextCharacterPhrase();
			return;
		}

		nameNPC.text = currentDialog.GetNameNPC();
		text.text = currentDialog.GetPhrases()[count].GetPhrase();
		dialogBox.gameObject.SetActive(true);

		// count points at the next phrase to show. With two phrases it goes 0→1→2, and the third
		// Return moves on.
		count++;
	}

	private void NextCharacterPhrase()
	{
		// idxBase - 1 is the last dialog index. With two dialogs, two phrases then one, it takes
		// four Returns to reach this point.
		if(aux == idxBase - 1)
		{
			if (!repeat)
			{
				DestroyBox();
				return;
			}

			// Repeat mode resets to the first dialog and unpauses, leaving the object alive for
			// the next Inicialize.
			Restart();
			return;
		}

		aux++;
		currentDialog = auxDialog[aux];
		NextPhrase();
	}

	public void Restart()
	{
		aux = 0;
		currentDialog = auxDialog[aux];
		GM.ChangeState(1);
		Time.timeScale = 1;
		dialogBox.gameObject.SetActive(false);
		dialogActive = false;
		uiManager.HideLibrasPanel(gameObject);
	}

	public void DestroyBox()
	{
		GM.ChangeState(1);
		dialogBox.gameObject.SetActive(false);
		Time.timeScale = 1;
		dialogActive = false;
		uiManager.HideLibrasPanel(gameObject);
		// Destroys the manager's whole object, so a non-repeating conversation runs only once.
		Destroy(gameObject);
	}
}

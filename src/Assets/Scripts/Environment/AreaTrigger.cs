/*
 * Marks this area as the game manager's active area when the player enters it. It also shows the
 * area number on an optional label and, for non-negative IDs, passes the ID to the interactive
 * objects that share it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AreaTrigger : Trigger {
    public UnityEngine.UI.Text AreaID;

    protected virtual void OnTriggerEnter (Collider other)
    {
        if (other.transform != null) {
			// Comparing against activeAreaID makes re-entering the current area do nothing until
			// some other area has become active.
			if (other.transform.CompareTag ("Player") && ID != gameManager.activeAreaID) {
                gameManager.activeAreaID = ID;
                if (AreaID != null) {
                    AreaID.text = "Area ID: " + ID.ToString();
                }
                if (ID >= 0) {
				    Interact(ID);
                }
            }
		}
    }
}

/*
 * Shows the player's coordinate label while the player is inside this volume and hides it on exit,
 * both through a UIManager.
 */
using UnityEngine;

public class CoordinatesTrigger : MonoBehaviour {
    UIManager uiManager;

    private void Start() {
        if (!FindObjectOfType<UIManager>())
        {
            uiManager = new GameObject("UIManager").AddComponent<UIManager>();
        }
        // The lookup runs even after creating one, so uiManager always holds whichever UIManager
        // the search returns.
        uiManager = FindObjectOfType<UIManager>().GetComponent<UIManager>();
    }

    protected void OnTriggerEnter (Collider other)
    {
        if (other.transform != null) {
			if (other.transform.CompareTag ("Player")) {
                uiManager.ShowCoordinates(other.gameObject);
            }
		}
    }

    protected void OnTriggerExit (Collider other)
    {
        if (other.transform != null) {
			if (other.transform.CompareTag ("Player")) {
                uiManager.HideCoordinates(other.gameObject);
            }
		}
    }
}

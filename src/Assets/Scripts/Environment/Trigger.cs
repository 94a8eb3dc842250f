/*
 * Links a trigger to every interactive object with the same ID. Start gathers them once, and
 * Interact then forwards a value to each.
 */
using System.Collections.Generic;
using UnityEngine;

public class Trigger : MonoBehaviour {
    public int ID;

    protected List<InteractiveObject> interactives;
    protected GameManager gameManager;

    public virtual void Interact (int x)
    {
        if (interactives.Count > 0) {
            foreach (InteractiveObject io in interactives) {
                io.Interact(x);
            }  
        }
    }

    protected virtual void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
        interactives = new List<InteractiveObject>();
        // FindObjectsOfType returns only active objects, so interactive objects enabled after this
        // Start are never added.
        InteractiveObject[] ios = FindObjectsOfType<InteractiveObject>();



        foreach (InteractiveObject io in ios) {
            // Matching is by exact ID; a trigger with ID 3 collects only objects whose ID is 3.
            if (io.ID == ID) {
                interactives.Add(io);
                Debug.Log("O ID É" + ID);
            }
        }
    }
}

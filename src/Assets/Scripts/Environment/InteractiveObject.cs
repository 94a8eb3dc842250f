/*
 * Base for scene objects driven by triggers. Each frame it sets isActive from whether the game
 * manager's active area ID equals its own ID, and subclasses override Interact.
 */
using UnityEngine;

public class InteractiveObject : MonoBehaviour {
    public int state;
    public int ID;

    protected bool isActive;
    protected GameManager gameManager;

    public virtual void Interact(int x)
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The manager is searched every frame, so it must exist in the scene the whole time.
        gameManager = FindObjectOfType<GameManager>();
        if (gameManager.activeAreaID == ID) {
            isActive = true;
        }
        else {
            isActive = false;
        }
    }  
}

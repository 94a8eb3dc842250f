/*
 * An interactive object that steps its child LaserCannonReflect once per interaction and ignores
 * the passed value. CompletePuzzle only logs a message.
 */
using UnityEngine;

public class LaserReflectPuzzle : InteractiveObject
{
    private LaserCannonReflect laser;
    
    void Start()
    {
        laser = GetComponentInChildren<LaserCannonReflect>();
    }

    void Update()
    {
        
    }

    public override void Interact(int x)
    {
        laser.Move(-1);
    }

    public void CompletePuzzle()
    {
        Debug.Log("Puzzle Complete");
    }
}

/*
 * Hidden floor that rises: Start picks the non-trigger BoxCollider, the last one if several, and
 * disables it; once up is set, as TargetCannonPuzzle does, Update sets the Animator's UP flag and
 * enables that collider every frame.
 */
using UnityEngine;

public class PlataformUp : MonoBehaviour
{
    public bool up;
    Animator anim;
    BoxCollider floor;
    // Start is called before the first frame update
    void Start()
    {
        up = false;
        anim = GetComponent<Animator>();

        foreach (BoxCollider col in GetComponents<BoxCollider>())
        {
            if (!col.isTrigger)
            {
                floor = col;
            }
        }

        RemoveCollider();
    }

    // Update is called once per frame
    void Update()
    {
        if (up)
        {
            Active();
        }
    }

    void Active()
    {
        anim.SetBool("UP", true);
        ActivateCollider();
        up = true;
    }

    public void RemoveCollider()
    {
        floor.enabled = false;
    }

    public void ActivateCollider()
    {
        floor.enabled = true;
    }
}

/*
 * Records this checkpoint's x and y as the player manager's respawn position when a Player-tagged
 * collider enters, and sets the Animator's Activate flag.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    public int ID;
    public bool linear;
    public Animator anim;

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Linear checkpoints take over only when their ID is not lower than the stored one:
            // with stored ID 3, touching ID 2 does nothing, while ID 3 or 4 wins; non-linear ones
            // update the position but leave the ID alone.
            if (linear)
            {
                if (col.gameObject.GetComponent<PlayerController>().manager.checkPointID <= ID)
                {
                    anim.SetBool("Activate", true);
                    col.gameObject.GetComponent<PlayerController>().manager.checkPointID = ID;
                    col.gameObject.GetComponent<PlayerController>().manager.checkPointPos.x = transform.position.x;
                    col.gameObject.GetComponent<PlayerController>().manager.checkPointPos.y = transform.position.y;
                    Debug.LogError("Aqui ");
                }
            }
            else
            {
                anim.SetBool("Activate", true);
                col.gameObject.GetComponent<PlayerController>().manager.checkPointPos.x = transform.position.x;
                col.gameObject.GetComponent<PlayerController>().manager.checkPointPos.y = transform.position.y;
            }
        }
    }
}

/*
 * Launches the player after they stay on the pad for activationTime seconds: entering arms a
 * countdown, Update calls PlayerController.KnockBack with force along vectorDir when it runs out,
 * and leaving first cancels it.
 */
using UnityEngine;

public class BoostPad : MonoBehaviour
{
    public bool isActive;
    private bool activation;
    public float activationTime;
    private float activationTimePast;
    public Vector3 vectorDir;
    public float force;
    private GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        isActive = true;
        activation = false;
    }

    public void Restart()
    {
        isActive = true;
        player = null;
    }

    // Update is called once per frame
    void Update()
    {
        activationTimePast -= Time.deltaTime;

        if (!isActive)
        {
            // Re-enabling here allows one launch per arming: with activationTime 0.5 the player
            // must stay half a second, and a new entry is needed for the next launch.
            if (activationTimePast <= 0)
            {
                isActive = true;
                player.GetComponent<PlayerController>().KnockBack(force, vectorDir);
            }
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            player = col.gameObject;

            if (isActive)
            {
                isActive = false;
                activationTimePast = activationTime;
            }
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            player = null;
            isActive = true;
        }
    }
}

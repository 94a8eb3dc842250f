/*
 * Moves a wrapping selection index through menu entries using the vertical input axis, one step
 * per press. keyDown latches after a step and clears only when the axis returns to zero, so
 * holding the input does not repeat. A negative axis increments the index and a positive one
 * decrements it, wrapping between 0 and maxIndex.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MenuButtonControllerOld : MonoBehaviour
{
    public int index;
    [SerializeField] private bool keyDown;
    [SerializeField] private int maxIndex;

    public AudioSource audioSource;

    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    private void Update()
    {
        Debug.Log("index: " + index);

        if (Input.GetAxis("Vertical") != 0)
        {
            if (!keyDown)
            {
                if (Input.GetAxis("Vertical") < 0)
                {
                    // Example: with maxIndex 3, pressing down at 3 wraps to 0, and pressing up at
                    // 0 wraps to 3.
                    if (index < maxIndex)
                    {
                        index++;
                    }
                    else
                    {
                        index = 0;
                    }
                }
                else if (Input.GetAxis("Vertical") > 0)
                {
                    if (index > 0)
                    {
                        index--;
                    }
                    else
                    {
                        index = maxIndex;
                    }

                }

                keyDown = true;
            }
        }
        else
        {
            // Releasing to zero re-arms the latch. Moving straight from down to up without passing
            // zero does not take a new step.
            keyDown = false;
        }
    }
}

/*
 * Positions the camera each frame while activate is set, in a mode chosen by state: 0 trails
 * target at a fixed offset, 1 is the platforming follow with a horizontal dead zone and vertical
 * tracking, and 2 moves to and copies the rotation of target2, which CameraTrigger sets. Each
 * active frame it also advances the transition mask on ScreenTransitionImageEffect, read from the
 * same object in Awake, which starts state 1 with maskValue 1 and maskState -1, so the mask falls
 * to 0 over two seconds.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Transform target, target2;

    public float height;
    public float heightSpeed = 18.0f;
    public float heightTarget = 0;
    public float depth = 15f;

    public int state;

    public float boxRightSize;
    public float boxLeftSize;

    public float lookSpeed;
    public float TopSize;

    public bool activate;

    public bool looking = false;

    private Quaternion originRot;

    private float internalSpeed;

    private float heightOffset;

    public float lookOffset;

    /// <summary>
    /// maskState above 0 raises maskValue to 1, below 0 lowers it to 0, each at half a unit per
    /// second, and 0 holds it.
    /// </summary>
    public int maskState;

    private ScreenTransitionImageEffect transition;


    void Awake()
    {
        lookOffset = 0;
        state = 1;
        internalSpeed = 1;
        looking = false;
        transition = GetComponent<ScreenTransitionImageEffect>();
        transition.maskValue = 1;
        transition.maskInvert = false;
        maskState = -1;
        originRot = transform.rotation;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (activate)
        {

            UpdateMask();

            if (state == 0)
            {
                // Fixed offset of 10 up and 15 back along z, approached at half of heightSpeed.
                Vector3 newPos = new Vector3(target.position.x, target.position.y + 10, target.position.z - 15);

                transform.position = Vector3.MoveTowards(transform.position, newPos, heightSpeed * Time.deltaTime / 2);
            }

            if (state == 1)
            {
                // verify player height in comparision to camera

                if (target.gameObject.GetComponent<PlayerController>().IsGrounded())
                {
                    // Height tracking: while grounded and above the camera's low line (camera y
                    // minus height), the floor height is adopted slowly with factor 0.5; dropping
                    // below that line adopts it fast with factor 10, grounded or not.
                    if (target.position.y > transform.position.y - height)
                    {
                        heightTarget = target.position.y;
                        internalSpeed = .5f;
                    }

                }

                if (target.position.y < transform.position.y - height)
                {
                    heightTarget = target.position.y;
                    internalSpeed = 10f;
                }

                // change camera height only when the player goes top of the screen

                if ((target.transform.position.y - heightTarget) >= 0)
                {
                    // While the player rises above heightTarget, as in a jump, the camera lifts by
                    // that gap times TopSize: heightTarget 2, player y 5 and TopSize 0.5 give
                    // offset 1.5.
                    heightOffset = (target.transform.position.y - heightTarget) * TopSize;
                }
                else
                {
                    heightOffset = 0;
                }

                // change camera position when gets to edges of the screen

                if (target.transform.position.x > transform.position.x + boxRightSize)
                {
                    // Dead zone: camera x moves only when the player passes an edge, and snaps so
                    // the player sits on it; camera x 0, boxRightSize 3 and player x 4 give camera
                    // x 1.
                    transform.position = new Vector3(target.transform.position.x - boxRightSize, transform.position.y, transform.position.z);
                }

                if (target.transform.position.x < transform.position.x - boxLeftSize)
                {
                    transform.position = new Vector3(target.transform.position.x + boxLeftSize, transform.position.y, transform.position.z);
                }

                // update camera position

                Vector3 wantedPosition = new Vector3(transform.position.x, heightTarget + height + heightOffset + lookOffset, target.position.z - depth);

                // internalSpeed keeps the last factor chosen above, so heightSpeed 18 with factor
                // 0.5 moves at most 9 units per second.
                transform.position = Vector3.MoveTowards(transform.position, wantedPosition, heightSpeed * Time.deltaTime * internalSpeed);

                // look for objects size

                if (!looking)
                {
                    // looking lasts one frame because it is cleared in the else branch; on any
                    // frame it is unset, lookOffset decays toward 0 at twice lookSpeed per second
                    // without overshooting.
                    if (lookOffset > 0)
                    {
                        lookOffset -= Time.deltaTime * lookSpeed * 2;
                        if (lookOffset < 0)
                        {
                            lookOffset = 0;
                        }
                    }
                    if (lookOffset < 0)
                    {
                        lookOffset += Time.deltaTime * lookSpeed * 2;
                        if (lookOffset > 0)
                        {
                            lookOffset = 0;
                        }
                    }
                }
                else
                {
                    looking = false;
                }
            }
            // forced camera angle

            if (state == 2)
            {
                transform.rotation = target2.transform.rotation;
                this.transform.position = Vector3.MoveTowards(transform.position, target2.position, heightSpeed * Time.deltaTime / 2);
            }
            else
            {
                // Any state other than 2 restores the rotation saved in Awake.
                transform.rotation = originRot;
            }
        }

    }

    // mask function, to transitions

    void UpdateMask()
    {
        if (maskState > 0)
        {
            transition.maskValue += Time.deltaTime / 2;

            if (transition.maskValue > 1)
            {
                transition.maskValue = 1;
                maskState = 0;
            }
        }

        if (maskState < 0)
        {
            transition.maskValue -= Time.deltaTime / 2;

            if (transition.maskValue < 0)
            {
                transition.maskValue = 0;
                maskState = 0;
            }
        }
    }
}

/*
 * A puzzle gear that Interact steps by dtAngle through Rotate, reversing at minAngle and maxAngle.
 * Update eases angle 10% toward newAngle each frame and writes it, clamped, onto the axis chosen
 * by axis123xyz. Disabling it snaps straight to the target angle.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GearPlacement : InteractiveObject
{
    public float angle, newAngle;
    public float minAngle, maxAngle;
    public float dtAngle;
    public int axis123xyz;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //Rotacionando
        angle = Mathf.Lerp(angle, newAngle, 0.1f);
        // Any axis value other than 1, 2 or 3 rewrites the current euler angles unchanged.
        Vector3 rotation = transform.rotation.eulerAngles;

        if (axis123xyz == 1)
        {
            rotation.x = Mathf.Clamp(angle, minAngle, maxAngle);
            rotation.y = -90; rotation.z = 0;
        }
        if (axis123xyz == 2)
        {
            rotation.x = 0; rotation.y = Mathf.Clamp(angle, minAngle, maxAngle); rotation.z = 0;
        }
        if (axis123xyz == 3)
        {
            rotation.x = 0; rotation.y = 0; rotation.z = Mathf.Clamp(angle, minAngle, maxAngle);
        }

        transform.rotation = Quaternion.Euler(rotation);
    }

    // Travada pelo puzzle: termina a rotação no ângulo final
    void OnDisable()
    {
        angle = newAngle;
        // Calls Update directly because a disabled component gets no further Update calls.
        Update();
    }

    public void Rotate()
    {
        // Example: min 0, max 90, step 45 gives 0, 45, 90, then the step flips and gives 45, 0. An
        // uneven step can overshoot max, but Update clamps what is displayed.
        if (newAngle <= minAngle)
        {
            dtAngle = Mathf.Abs(dtAngle);
        }
        else if (newAngle >= maxAngle)
        {
            dtAngle = -Mathf.Abs(dtAngle);
        }
        newAngle += dtAngle;
    }
    
    public override void Interact(int x)
    {
        Rotate();
    }
}

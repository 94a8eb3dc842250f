using UnityEngine;

public class DetectKey : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    private void DetectKeyb()
    {
        // Checks every KeyCode on each call and logs each key currently held.
        foreach (KeyCode kcode in System.Enum.GetValues(typeof(KeyCode)))
            if (Input.GetKey(kcode))
                Debug.Log("tecla apertada é:" + kcode);
    }
}

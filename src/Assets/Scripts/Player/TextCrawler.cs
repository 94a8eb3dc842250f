using UnityEngine;

public class TextCrawler : MonoBehaviour
{
    public float scrollSpeed = 20.0f;

    // Update is called once per frame
    void Update()
    {
        Scroll();
    }

    void Scroll()
    {
        Vector3 pos = transform.position;
        Vector3 localVectorUp = transform.TransformDirection(0, 1, 0); // "up" for the object, not the world
        // Moves scrollSpeed units per second along local up, independent of frame rate.
        pos += localVectorUp * scrollSpeed * Time.deltaTime;
        transform.position = pos;
    }
}

/*
 * One row of lamps. LightOn paints every child with the stored color and LightOff paints it gray.
 * SetColor only changes the stored color, so a new color appears at the next LightOn.
 */
using UnityEngine;

public class BatteryLightRow : MonoBehaviour
{
    Transform[] children;
    Color color = new Color(1, 245f/255f, 124f/255f);

    // Use this for initialization
    void Start () {
        children = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            children[i] = transform.GetChild(i);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        
    }
    public void LightOn()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            // Reading materials gives this renderer its own material instances, so the change
            // affects only this lamp. Setting both _Color and _EmissionColor keeps the glow
            // matching the base color.
            Material mat = child.GetComponent<MeshRenderer>().materials[0];
            mat.SetColor("_Color", color);
            mat.SetColor("_EmissionColor", color);
        }
    }
    public void LightOff()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            Material mat = child.GetComponent<MeshRenderer>().materials[0];
            mat.SetColor("_Color", Color.gray);
            mat.SetColor("_EmissionColor", Color.gray);
        }
    }

    public void SetColor(Color color)
    {
        this.color = color;
    }
}

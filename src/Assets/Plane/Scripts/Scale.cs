/*
 * Serializable holder of x, y and z factors that CartesianPlane fills and PlaneItem reads.
 */
using UnityEngine;

/// <summary>
/// Scale vector
/// </summary>
[System.Serializable]
public class Scale
{
    public float x;
    public float y;
    public float z;

    void Start()
    {
        x = 0;
        y = 0;
        z = 0;
    }
}

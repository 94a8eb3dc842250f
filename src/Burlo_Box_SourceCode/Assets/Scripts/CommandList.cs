/*
 * Plain data pair of a string type and a float value.
 */
using UnityEngine;

public class Command 
{
    public string type;
    public float value;
}

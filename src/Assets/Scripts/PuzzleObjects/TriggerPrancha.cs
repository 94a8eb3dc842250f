/*
 * A Trigger subclass that, after the base Start, caches the ObjectPrancha found on itself or a
 * parent.
 */
using UnityEngine;

public class TriggerPrancha : Trigger
{
    private ObjectPrancha parent;

    protected override void Start()
    {
        base.Start();
        parent = GetComponentInParent<ObjectPrancha>();
    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        

        if (other.transform.parent && other.transform.parent.CompareTag("Player"))
        {
        }
    }
}

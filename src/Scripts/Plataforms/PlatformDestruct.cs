/*
 * A timed platform that destroys itself in the same Update in which the PlatformTimer countdown
 * fires Active.
 */
using UnityEngine;

public class PlatformDestruct : PlatformTimer
{
    
    private bool destroy;
    protected override void Update()
    {
        base.Update();
        if (destroy)
        {
            Destroy(gameObject);
        }
    }

    protected override void Active()
    {
        destroy = true;
    }
}

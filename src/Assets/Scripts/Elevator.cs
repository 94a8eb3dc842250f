/*
 * Moves the first child platform along this object's BGCurve by a distance ratio from 0 to 1 once
 * Interact switches it on. With pingPong the platform bounces between the ends; without it,
 * reaching the end stops it, waits defaultBackTime seconds, then sends it back down to 0, where it
 * stops.
 */
using BansheeGz.BGSpline.Curve;
using BansheeGz.BGSpline.Components;
using UnityEngine;

public class Elevator : InteractiveObject
{
    private enum States
    {
        UP,
        DOWN,
        LEFT,
        RIGHT
    }

    public float distance, magnitude = 5, time = 2, defaultBackTime = 2;
    private States defaultState;
    private float initY;
    public bool backToDefault;
    private float backTime;
    public bool pingPong, active, on;
    protected Transform platform;
    private States states;
    private BGCurveBaseMath math;
    private BGCurve curve;

    // Start is called before the first frame update
    protected virtual void Start()
    {
        initY = this.transform.position.y;
        curve = GetComponent<BGCurve>();
        math = new BGCurveBaseMath(GetComponent<BGCurve>(), new BGCurveBaseMath.Config(BGCurveBaseMath.Fields.PositionAndTangent));
        platform = transform.GetChild(0);
        states = States.UP;
        defaultState = States.DOWN;
    }

    // Update is called once per frame
    protected virtual void Update()
    {
        if (on)
        {
            Move();
        }
    }

    private void Move()
    {
        backTime -= Time.deltaTime;

        // backTime counts down every frame but only matters once backToDefault has been set at the
        // far end.
        if (backTime <= 0 && backToDefault)
        {
            backToDefault = false;
            active = true;
        }

        if (active)
        {
            if (states == States.UP)
            {
                // time is the seconds for one full pass: with time 2, distance changes by 0.5 per
                // second.
                distance += Time.deltaTime / time;
            }
            else if (states == States.DOWN)
            {
                distance -= Time.deltaTime / time;
            }
        }

        if (distance <= 0)
        {
            states = States.UP;
            backToDefault = false;
            if (!pingPong)
            {
                active = false;
            }
        } 
        else if (distance >= 1)
        {
            states = States.DOWN;
            if (!pingPong)
            {
                // The active check makes this run once on arrival; the state becomes defaultState
                // (DOWN) and the return timer starts, which the backTime check above later turns
                // back into movement.
                if (active)
                {
                    active = false;
                    states = defaultState;
                    backToDefault = true;
                    backTime = defaultBackTime;
                }
            }
        }

        if (platform)
        {
            platform.position = math.CalcPositionByDistanceRatio(distance);
        }
    }

    public override void Interact(int x)
    {
        on = true;
    }
}

/*
 * Moves the first child along this object's BGCurve by a 0–1 ratio while on, and scrubs the second
 * child's FungiMoveUp animation to the same value. Interact switches it on. Once active, which
 * FungiElevatorFloor also sets, Move advances distance by Time.deltaTime / time up or down. With
 * pingPong it bounces between the ends. Without it, reaching the top stops it; after a wait of
 * defaultBackTime seconds it rides back down and stops at the bottom.
 */
using UnityEngine;

public class FungiElevator : InteractiveObject
{
    public float magnitude = 5.0f;
    public float time = 2.0f;

    public float distance;
    public float defaultBackTime = 2;

    private enum States
    {
        UP,
        DOWN,
        LEFT,
        RIGHT
    };


    private States defaultState;
    private float initY;
    public bool backToDefault;
    private float backTime;

    public bool pingPong;
    public bool active;

    public bool on;

    private BansheeGz.BGSpline.Curve.BGCurveBaseMath math;
    
    protected Transform platform;

    private States states;
    private Animation anim;

    private BansheeGz.BGSpline.Curve.BGCurve curve;
    // Start is called before the first frame update
    protected virtual void Start()
    {
        initY = transform.position.y;
        curve = GetComponent<BansheeGz.BGSpline.Curve.BGCurve>();

        math = new BansheeGz.BGSpline.Curve.BGCurveBaseMath(GetComponent<BansheeGz.BGSpline.Curve.BGCurve>(),
                  new BansheeGz.BGSpline.Curve.BGCurveBaseMath.Config(BansheeGz.BGSpline.Curve.BGCurveBaseMath.Fields.PositionAndTangent));

        platform = transform.GetChild(0);

        states = States.UP;
        defaultState = States.DOWN;

        anim = transform.GetChild(1).GetComponent<Animation>();
        // Speed 0 stops the clip from playing by itself; Move sets FungiMoveUp's time to distance
        // instead, so the ratio maps onto the clip's first second.
        foreach (AnimationState state in anim)        {            state.speed = 0;        }
    }

    // Update is called once per frame
    protected virtual void Update()
    {
        if (on)
            Move();
    }

    private void Move()
    {
        backTime -= Time.deltaTime;

        if (backTime <= 0 && backToDefault)
        {
            backToDefault = false;
            active = true;
        }

        if (active)
        {
            if (states == States.UP)
            {
                // With time 2, a full trip from 0 to 1 takes 2 seconds.
                distance += Time.deltaTime / time;
            }
            else if (states == States.DOWN)
            {
                distance -= Time.deltaTime / time;
            }
        }


        if (distance <= 0f)
        {
            states = States.UP;
            backToDefault = false;
            if (!pingPong)
            {
                active = false;
            }
        }
        else if (distance >= 1f)
        {
            states = States.DOWN;
            // Clearing active and setting backToDefault starts the countdown checked at the top of
            // Move.
            if (!pingPong && active)
            {
                active = false;
                states = defaultState;
                backToDefault = true;
                backTime = defaultBackTime;
            }
        }
        //UPDATE VISUAL HEREEEEEE
        anim["FungiMoveUp"].time = distance;

        //position = path coordinates
        if (platform)
            platform.position = math.CalcPositionByDistanceRatio(distance);

    }

    public override void Interact(int x)
    {
        on = true;
    }
}

// Stand-in for ScreenTransitionImageEffect, the camera's screen-fade image effect (state only), written from the calls in src/.
public class ScreenTransitionImageEffect : UnityEngine.MonoBehaviour
{
    public float maskValue;
    public bool maskInvert;
}

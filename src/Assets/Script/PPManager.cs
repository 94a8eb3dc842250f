/*
 * Eases the ColorGrading of the attached post-process volume toward a target grading over a timed
 * window. Awake caches the profile and uses Refresh to replace its ColorGrading with a new one.
 * SetEffects stores the target and a duration. While time remains, each Update calls GradingLerp,
 * which moves every grading parameter part of the way toward the target and switches its override
 * on, and then counts the duration down.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class PPManager : MonoBehaviour
{
    /// <summary>
    /// Seconds left in the current transition. At zero or below, Update leaves the grading alone.
    /// </summary>
    public float transitionTime;

    public ColorGrading targetGrading;
    Bloom targetBloom;

    ColorGrading currentGrading;
    Bloom currentBloom;

    PostProcessProfile mProf;

    /// <summary>
    /// Fraction per second of the remaining gap. Example: speed 2 at 0.02 s per frame closes 4% of
    /// the gap each frame, so values approach the target but do not land exactly on it when the
    /// timer ends.
    /// </summary>
    public float speed;
    // Start is called before the first frame update
    void Awake()
    {
        mProf = GetComponent<PostProcessVolume>().profile;
        currentGrading = mProf.GetSetting<ColorGrading>();
        targetGrading = mProf.GetSetting<ColorGrading>();
        // RemoveSettings followed by AddSettings gives the profile a newly created ColorGrading
        // with default values, so the volume starts from default grading.
        Refresh();
        transitionTime = 0;
    }

    public void SetEffects(Bloom bloom, ColorGrading grading, float transition)
    {
        targetBloom = bloom;
        targetGrading = grading;
        // Restarting the countdown means a call during a transition retargets from wherever the
        // values are now, not from where the old transition began.
        transitionTime = transition;
    }

    // Update is called once per frame
    void Update()
    {
        if(transitionTime > 0)
        {
            GradingLerp();
            // Counted down after the lerp, so the frame on which the timer crosses zero still
            // applies one step.
            transitionTime -= Time.deltaTime;
        }
    }

    public void Refresh()
    {
        mProf.RemoveSettings<ColorGrading>();
        mProf.AddSettings<ColorGrading>();
    }

    void BloomLerp()
    {
        mProf.TryGetSettings(out currentBloom);
    }

    void GradingLerp()
    {
        // The ColorGrading is fetched from the profile each frame, so the lerp writes into the
        // instance the profile currently holds, including one added by Refresh.
        mProf.TryGetSettings(out currentGrading);

        currentGrading.gradingMode.overrideState = true;
        // Grading mode is an enum value, so it switches to the target at once instead of blending.
        currentGrading.gradingMode.value = targetGrading.gradingMode.value;
        
        currentGrading.temperature.value = Mathf.Lerp(currentGrading.temperature.value, targetGrading.temperature.value, speed * Time.deltaTime);
        // A parameter whose overrideState is false is ignored by the volume, which falls back to
        // the default. Each parameter is therefore forced on as it is written.
        currentGrading.temperature.overrideState = true;

        currentGrading.tint.value = Mathf.Lerp(currentGrading.tint.value, targetGrading.tint.value, speed * Time.deltaTime);
        currentGrading.tint.overrideState = true;

        currentGrading.postExposure.value = Mathf.Lerp(currentGrading.postExposure.value, targetGrading.postExposure.value, speed * Time.deltaTime);
        currentGrading.postExposure.overrideState = true;

        currentGrading.colorFilter.value = Color.Lerp(currentGrading.colorFilter.value, targetGrading.colorFilter.value, speed * Time.deltaTime);
        currentGrading.colorFilter.overrideState = true;

        currentGrading.hueShift.value = Mathf.Lerp(currentGrading.hueShift.value, targetGrading.hueShift.value, speed * Time.deltaTime);
        currentGrading.hueShift.overrideState = true;

        currentGrading.saturation.value = Mathf.Lerp(currentGrading.saturation.value, targetGrading.saturation.value, speed * Time.deltaTime);
        currentGrading.saturation.overrideState = true;

        currentGrading.contrast.value = Mathf.Lerp(currentGrading.contrast.value, targetGrading.contrast.value, speed * Time.deltaTime);
        currentGrading.contrast.overrideState = true;

        // Lift, gamma and gain are Vector4 trackball values and are interpolated component by
        // component.
        currentGrading.lift.value = Vector4.Lerp(currentGrading.lift.value, targetGrading.lift.value, speed * Time.deltaTime);
        currentGrading.lift.overrideState = true;

        currentGrading.gamma.value = Vector4.Lerp(currentGrading.gamma.value, targetGrading.gamma.value, speed * Time.deltaTime);
        currentGrading.gamma.overrideState = true;

        currentGrading.gain.value = Vector4.Lerp(currentGrading.gain.value, targetGrading.gain.value, speed * Time.deltaTime);
        currentGrading.gain.overrideState = true;
    }
}

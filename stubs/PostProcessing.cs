// Stand-in for the post-processing stack's volume, profile and effect settings (nothing is drawn), written from the calls in src/.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessVolume : MonoBehaviour
    {
        PostProcessProfile assigned;
        // An empty profile, made on first use.
        public PostProcessProfile profile => assigned ??= new PostProcessProfile();
    }

    public class PostProcessProfile : Object
    {
        readonly List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        public T GetSetting<T>() where T : PostProcessEffectSettings => settings.OfType<T>().FirstOrDefault();
        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            outSetting = GetSetting<T>();
            return !(outSetting is null);
        }
        // src removes the effect before adding it again.
        public T AddSettings<T>() where T : PostProcessEffectSettings, new()
        {
            // There is no check for an effect of the same type already there, so a second call
            // leaves two in the list; the post-processing stack throws InvalidOperationException
            // instead.
            var effect = new T();
            settings.Add(effect);
            return effect;
        }
        // Removing an effect the profile does not have does nothing.
        public void RemoveSettings<T>() where T : PostProcessEffectSettings => settings.RemoveAll(s => s is T);
    }

    /// <summary>
    /// A plain Object here, where the stack's settings are ScriptableObjects.
    /// </summary>
    public class PostProcessEffectSettings : Object { }

    public class ParameterOverride<T>
    {
        public T value;
        public bool overrideState;
    }
    public sealed class FloatParameter : ParameterOverride<float> { }
    public sealed class ColorParameter : ParameterOverride<Color> { }
    public sealed class Vector4Parameter : ParameterOverride<Vector4> { }
    public sealed class GradingModeParameter : ParameterOverride<GradingMode> { }

    public enum GradingMode { HighDefinitionRange }

    // Defaults are the neutral grading.
    public sealed class ColorGrading : PostProcessEffectSettings
    {
        public GradingModeParameter gradingMode = new GradingModeParameter { value = GradingMode.HighDefinitionRange };
        public FloatParameter temperature = new FloatParameter();
        public FloatParameter tint = new FloatParameter();
        public FloatParameter postExposure = new FloatParameter();
        public ColorParameter colorFilter = new ColorParameter { value = Color.white };
        public FloatParameter hueShift = new FloatParameter();
        public FloatParameter saturation = new FloatParameter();
        public FloatParameter contrast = new FloatParameter();
        public Vector4Parameter lift = new Vector4Parameter { value = new Vector4(1f, 1f, 1f, 0f) };
        public Vector4Parameter gamma = new Vector4Parameter { value = new Vector4(1f, 1f, 1f, 0f) };
        public Vector4Parameter gain = new Vector4Parameter { value = new Vector4(1f, 1f, 1f, 0f) };
    }

    public sealed class Bloom : PostProcessEffectSettings { }
}

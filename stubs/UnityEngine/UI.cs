// Stand-in for UnityEngine.UI (Text, Slider, RawImage): they hold the state the scripts set, written from the calls in src/.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        float min;
        float max = 1f;
        float current;
        // value stays within [minValue, maxValue], also when the limits change.
        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { set { max = value; this.value = current; } }
        public float value { get => current; set => current = value < min ? min : value > max ? max : value; }
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }
}

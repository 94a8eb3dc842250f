// Stand-in for TextMeshPro's TextMeshProUGUI: it holds the text the scripts set, written from the calls in src/.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text = "";
    }
}

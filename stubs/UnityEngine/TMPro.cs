// Stand-in for TextMeshPro (TMPro): a text and an input field. Not TextMeshPro's code.
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";
    }

    public class TMP_InputField : MonoBehaviour
    {
        public enum ContentType { Standard, Password }

        public string text = "";
        public ContentType contentType;
        public UnityEvent<string> onEndEdit { get; } = new UnityEvent<string>();

        // Unity redraws the label here; show reads contentType itself.
        public void ForceLabelUpdate()
        {
        }
    }
}

// Stand-in for TextMesh Pro and RTLTMPro: a text component (the real RTL one reshapes Persian letters for display).
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}

namespace RTLTMPro
{
    public class RTLTextMeshPro : TMPro.TextMeshProUGUI
    {
    }
}

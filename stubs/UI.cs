// A plain stand-in for Unity's UI and TextMesh Pro: only the members that are called.
using UnityEngine;

namespace UnityEngine.UI {
    public class Image : Component { public Color color; }
    public class Text : Component { public string text; }
}

namespace TMPro {
    public class TextMeshPro : Component { public string text; }
}

// Stand-in for TextMesh Pro's text components (namespace TMPro); the package is not available here.
namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class TextMeshPro : TMP_Text { }
}

// Stand-in for the Unity engine: draws nothing; keeps its text and colour.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text { get; set; }

        public Color color { get; set; } = Color.white;
    }
}

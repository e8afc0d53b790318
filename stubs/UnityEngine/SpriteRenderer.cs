// Stand-in for the Unity engine: draws nothing; keeps what it would draw.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = Color.white;

        public Sprite sprite { get; set; }

        public Material material { get; set; }
    }
}

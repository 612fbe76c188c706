// Stands in for the Unity engine's UI components: they hold what the game sets and draw nothing.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
        public Sprite sprite;
    }

    public class Text : Component
    {
        public Font font;
        public TextAnchor alignment;
        public Color color;
        public bool supportRichText;
        public string text;
    }

    public class CanvasScaler : Component
    {
    }

    public class GraphicRaycaster : Component
    {
    }
}

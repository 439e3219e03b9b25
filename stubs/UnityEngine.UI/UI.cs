// Stand-in for Unity's UI (not Unity): Image, Text and Button hold what they show; nothing is
// drawn.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

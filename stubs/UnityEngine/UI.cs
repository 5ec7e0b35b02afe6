// Stand-in for the Unity engine's UI components: they hold what the screen would show.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        public float value;
        public float maxValue;
    }

    public class Image : Component
    {
    }
}

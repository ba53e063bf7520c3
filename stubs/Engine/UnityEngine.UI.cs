// Stand-in for Unity's UI components (UnityEngine.UI): plain holders of what the screen would show.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
        public Color color { get; set; } = Color.white;
    }

    public class Slider : Behaviour
    {
        public float value { get; set; }
    }

    public class Button : Behaviour { }
}

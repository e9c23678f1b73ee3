// Stand-in for the game engine's UI package (UnityEngine.UI): the widgets keep their values; nothing
// is drawn.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public Color color;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Slider : MonoBehaviour
    {
        float sliderValue;
        public float maxValue = 1f;

        /// <summary>Held between 0 and maxValue.</summary>
        public float value { get { return sliderValue; } set { sliderValue = Math.Clamp(value, 0f, maxValue); } }
    }
}

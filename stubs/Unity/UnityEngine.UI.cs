// Stand-in of Unity's UI (UnityEngine.UI): the widgets' values that the game's scripts read and write.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class InputField : Component
    {
        public string text = "";
    }

    public class Toggle : Component
    {
        public bool isOn;
    }

    public class Slider : Component
    {
        /// <summary>
        /// maxValue starts at 0, not Unity's 1, so value stays 0 until it is set.
        /// </summary>
        private float Value, MaxValue;

        public float value
        {
            get => Value;
            set => Value = Math.Clamp(value, 0, MaxValue);
        }

        public float maxValue
        {
            get => MaxValue;
            set
            {
                MaxValue = value;
                this.value = Value;
            }
        }
    }
}

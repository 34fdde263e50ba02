// Stand-in for UnityEngine.UI (uGUI): the widgets the scripts use. They hold their state and draw nothing; a
// Toggle or Slider calls its onValueChanged listeners (UnityEngine.Events) when its value changes.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // UI objects live on a RectTransform; a plain Transform is swapped for one on first use, as
    // adding a UI component does in the editor.
    static class UIRect
    {
        internal static RectTransform Of(Component c)
        {
            var rt = c.transform as RectTransform;
            if ((object)rt == null && c.gameObject != null) rt = c.gameObject.AddComponent<RectTransform>();
            return rt;
        }
    }

    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public RectTransform rectTransform { get { return UIRect.Of(this); } }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string content = "";

        public virtual string text { get { return content; } set { content = value ?? ""; } }
        public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
        public int fontSize { get; set; } = 14;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        Image img;

        public bool interactable { get; set; } = true;
        // The graphic the selectable tints: the one set, else the Image on the same object.
        public Image image { get { return img != null ? img : GetComponent<Image>(); } set { img = value; } }
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEngine.Events.UnityEvent<bool> { }

        bool on;

        // As in uGUI, an isOn that changes calls the listeners with it.
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public bool isOn
        {
            get { return on; }
            set
            {
                if (value == on) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEngine.Events.UnityEvent<float> { }

        float min, max = 1, val;

        // As in uGUI, a value that changes (set, or clamped by a new range) calls the listeners with it.
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get { return min; } set { min = value; this.value = val; } }
        public float maxValue { get { return max; } set { max = value; this.value = val; } }
        public float value
        {
            get { return val; }
            set
            {
                float v = Clamp(value);
                if (v == val) return;
                val = v;
                onValueChanged.Invoke(v);
            }
        }

        float Clamp(float v) { return v < min ? min : v > max ? max : v; }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public Sprite image;

            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }

        int val;
        GameObject list;

        public List<OptionData> options { get; set; } = new List<OptionData>();

        // As in uGUI, a value is clamped to the options, and is left alone while there are none.
        public int value
        {
            get { return val; }
            set { if (options.Count > 0) val = value < 0 ? 0 : value >= options.Count ? options.Count - 1 : value; }
        }

        public void ClearOptions()
        {
            options.Clear();
            val = 0;
        }

        public void AddOptions(List<string> texts)
        {
            foreach (var t in texts) options.Add(new OptionData(t));
        }

        public void RefreshShownValue() { }

        // Opens the list: a child named "Dropdown List", made again only once the last one is gone.
        public void Show()
        {
            if (!gameObject.activeInHierarchy || !interactable || list != null) return;
            list = new GameObject("Dropdown List");
            list.transform.SetParent(transform);
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }

        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
        public MovementType movementType = MovementType.Elastic;

        // Kept as set (0 = left / bottom, 1 = right / top); there is no content to move.
        public float horizontalNormalizedPosition { get; set; }
        public float verticalNormalizedPosition { get; set; } = 1;
        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
        }
    }

    public class Outline : UIBehaviour
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1, -1);
    }

    public class Mask : UIBehaviour
    {
        public RectTransform rectTransform { get { return UIRect.Of(this); } }
    }

    public class RectMask2D : UIBehaviour
    {
        public RectTransform rectTransform { get { return UIRect.Of(this); } }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    // The listeners of a widget's event, called in the order added.
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (var call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.SocialPlatforms
{
}

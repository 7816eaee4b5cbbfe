// Plain stand-in for Unity UI (UnityEngine.UI, UnityEngine.EventSystems), not the library: the members the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public Material material = new Material();
        // The alpha that the last CrossFadeAlpha fades to.
        public float fadedAlpha = 1;

        public virtual Material materialForRendering => material;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => fadedAlpha = alpha;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
    }

    public class Button : Selectable { }

    // A new isOn calls the listeners. In a group, a toggle that turns on first turns the others off.
    public class Toggle : Selectable
    {
        bool on;
        ToggleGroup toggleGroup;

        public readonly ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get => toggleGroup;
            set
            {
                toggleGroup?.toggles.Remove(this);
                toggleGroup = value;
                value?.toggles.Add(this);
            }
        }

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                if (on && group)
                {
                    foreach (Toggle other in group.toggles.Where(t => t != this).ToList())
                    {
                        other.isOn = false;
                    }
                }
                onValueChanged.Invoke(on);
            }
        }

        public class ToggleEvent
        {
            readonly List<Action<bool>> listeners = new List<Action<bool>>();

            public void AddListener(Action<bool> call) => listeners.Add(call);

            public void Invoke(bool value)
            {
                foreach (Action<bool> call in listeners.ToList())
                {
                    call(value);
                }
            }
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> toggles = new();

        public IEnumerable<Toggle> ActiveToggles() => toggles.Where(t => t.isOn);
    }

    public class ContentSizeFitter : MonoBehaviour { }

    public class LayoutGroup : MonoBehaviour
    {
        public void SetLayoutHorizontal() { }

        public void SetLayoutVertical() { }
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public Vector2 position;
    }
}

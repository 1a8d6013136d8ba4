// Stand-in for Unity's engine: the UI components (UnityEngine.UI) and pointer handlers (UnityEngine.EventSystems).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField]
        private Color m_Color = Color.white;

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public bool raycastTarget { get; set; } = true;
    }

    public class Image : Graphic
    {
        // The width of a blank sprite (no art here).
        private const float NativeSpriteSize = 100;

        [SerializeField]
        private Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public float preferredWidth
        {
            get { return m_Sprite != null ? NativeSpriteSize : 0; }
        }

        public void SetNativeSize()
        {
        }
    }

    public class RawImage : Graphic
    {
    }

    public class Text : Graphic
    {
        private const int FontSize = 14;

        [SerializeField]
        private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        /// <summary>Half the font size per character: a rough width without a font.</summary>
        public float preferredWidth
        {
            get { return m_Text.Length * FontSize * 0.5f; }
        }
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField]
        private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public bool IsInteractable()
        {
            return m_Interactable && enabled;
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        // Not serialized: every copy gets its own listeners, as runtime listeners in Unity.
        private readonly ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField]
        private bool m_IsOn = true;

        private readonly ToggleEvent m_OnValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged
        {
            get { return m_OnValueChanged; }
        }

        // Set by the ToggleGroup that lists this toggle.
        internal ToggleGroup m_Group;

        /// <summary>
        /// Setting a different value fires onValueChanged. In a group, as Unity: turning on turns
        /// the others off, and the last one on stays on (firing on again).
        /// </summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                    return;
                m_IsOn = value;
                if (m_Group != null && m_Group.isActiveAndEnabled && isActiveAndEnabled)
                {
                    if (m_IsOn || !m_Group.AnyTogglesOn())
                    {
                        m_IsOn = true;
                        m_Group.NotifyToggleOn(this);
                    }
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }
    }

    /// <summary>
    /// Unity's ToggleGroup. Unity's toggles name their group; here the group lists its toggles
    /// (m_Toggles), so a toggle outside any group needs no placeholder group.
    /// </summary>
    public class ToggleGroup : MonoBehaviour
    {
        [SerializeField]
        private System.Collections.Generic.List<Toggle> m_Toggles;

        private void Awake()
        {
            m_Toggles.ForEach(t => t.m_Group = this);
        }

        public bool AnyTogglesOn()
        {
            return m_Toggles.Exists(t => t.isOn);
        }

        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle t in m_Toggles)
            {
                if (t != toggle)
                    t.isOn = false;
            }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        [SerializeField]
        private float m_VerticalNormalizedPosition = 1;

        /// <summary>1 is the top, 0 the bottom.</summary>
        public float verticalNormalizedPosition
        {
            get { return m_VerticalNormalizedPosition; }
            set { m_VerticalNormalizedPosition = Mathf.Clamp01(value); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    // No type named EventSystem here: the game reaches Ixberex.EventSystem with both namespaces
    // imported.
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

// Part of the stand-in for the Unity engine (not rebuilt): UI components that hold their values and UnityEvents that run their listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] int m_FontSize = 14;
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        // No font is laid out: the preferred size is a rough measure of the longest line and the line count.
        public virtual float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in m_Text.Split('\n')) longest = Math.Max(longest, line.Length);
                return longest * m_FontSize;
            }
        }
        public virtual float preferredHeight { get { return m_Text.Split('\n').Length * m_FontSize; } }
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        /// <summary>
        /// The body is empty, so nothing is resized, while Unity sets the RectTransform to the
        /// sprite's pixel size.
        /// </summary>
        public void SetNativeSize() { }
        // The size of the sprite's texture (placeholders are 1 x 1); no sprite gives 0.
        public float preferredWidth { get { return m_Sprite != null && m_Sprite.texture != null ? m_Sprite.texture.width : 0; } }
        public float preferredHeight { get { return m_Sprite != null && m_Sprite.texture != null ? m_Sprite.texture.height : 0; } }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
    }

    public class Toggle : Selectable
    {
        [SerializeField] ToggleGroup m_Group;
        [SerializeField] bool m_IsOn;

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null) m_Group.toggles.Remove(this);
                m_Group = value;
                if (value != null) { if (!value.toggles.Contains(this)) value.toggles.Add(this); if (m_IsOn) value.NotifyToggleOn(this); }
            }
        }

        // As in Unity: setting a new value tells the group, which turns the others off.
        public bool isOn { get { return m_IsOn; } set { Set(value); } }
        internal void Set(bool value)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (m_Group != null && isActiveAndEnabled && (m_IsOn || !m_Group.AnyOtherOn(this) && !m_Group.allowSwitchOff))
            {
                m_IsOn = true;
                m_Group.NotifyToggleOn(this);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] bool m_AllowSwitchOff;
        internal readonly List<Toggle> toggles = new List<Toggle>();
        public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

        internal bool AnyOtherOn(Toggle t) { return toggles.Exists(x => x != t && x.isOn); }
        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle t in toggles.ToArray()) if (t != toggle) t.Set(false);
        }
        public void SetAllTogglesOff()
        {
            bool old = m_AllowSwitchOff;
            m_AllowSwitchOff = true;
            foreach (Toggle t in toggles.ToArray()) t.Set(false);
            m_AllowSwitchOff = old;
        }
        public IEnumerable<Toggle> ActiveToggles() { return toggles.FindAll(t => t.isOn); }
    }

    public class Slider : Selectable
    {
        [SerializeField] float m_MinValue = 0f;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] float m_Value;
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); } }
    }

    public class InputField : Selectable
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [SerializeField] string m_Text = "";
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? "";
                if (m_Text == value) return;
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text { get; set; }
        }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        [SerializeField] int m_Value;
        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options { get { return m_Options; } set { m_Options = value; } }
        public int value
        {
            get { return m_Value; }
            // The value is not clamped to the option indices, while Unity clamps it to the range
            // of the options list.
            set
            {
                if (m_Value == value) return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        [SerializeField] MovementType m_MovementType = MovementType.Elastic;
        public MovementType movementType { get { return m_MovementType; } set { m_MovementType = value; } }
    }

    public abstract class LayoutGroup : UIBehaviour { }

    /// <summary>
    /// Only the settings are held and children are not placed in cells, while Unity's
    /// GridLayoutGroup arranges its children by cellSize and spacing.
    /// </summary>
    public class GridLayoutGroup : LayoutGroup
    {
        [SerializeField] Vector2 m_CellSize = new Vector2(100, 100);
        [SerializeField] Vector2 m_Spacing = Vector2.zero;
        public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
        public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }
    }

    public class CanvasScaler : UIBehaviour
    {
        /// <summary>
        /// The canvas is never scaled to this resolution in the stub, unlike Unity's CanvasScaler.
        /// </summary>
        [SerializeField] Vector2 m_ReferenceResolution = new Vector2(800, 600);
        public Vector2 referenceResolution { get { return m_ReferenceResolution; } set { m_ReferenceResolution = value; } }
    }
}

// Stand-in for UnityEngine.UI: Button, Toggle and ToggleGroup with Unity's rules, Image, Text, ScrollRect,
// GridLayoutGroup and GraphicRaycaster (which reports the object under the pointer and its ancestors).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable && isActiveAndEnabled)
                onClick.Invoke();
        }

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField]
        private bool m_IsOn;
        [SerializeField]
        private ToggleGroup m_Group;

        public ToggleGroup group
        {
            get { return m_Group; }
            set { SetToggleGroup(value); }
        }

        /// <summary>A toggle of an active group that may not be switched off stays on while it is the last one on.</summary>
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
                    if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
                    {
                        m_IsOn = true;
                        m_Group.NotifyToggleOn(this);
                    }
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }

        private void OnEnable()
        {
            SetToggleGroup(m_Group);
        }

        private void OnDisable()
        {
            if (m_Group != null)
                m_Group.toggles.Remove(this);
        }

        private void SetToggleGroup(ToggleGroup newGroup)
        {
            if (m_Group != null)
                m_Group.toggles.Remove(this);
            m_Group = newGroup;
            if (newGroup != null && isActiveAndEnabled)
            {
                newGroup.toggles.Add(this);
                if (isOn)
                    newGroup.NotifyToggleOn(this);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable && isActiveAndEnabled)
                isOn = !isOn;
        }

        public class ToggleEvent : UnityEvent<bool>
        {
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        public bool allowSwitchOff;
        internal readonly List<Toggle> toggles = new List<Toggle>();

        /// <summary>
        /// There is no check that the toggle belongs to this group, unlike Unity, which throws an
        /// ArgumentException for a null toggle or one outside the group.
        /// </summary>
        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (var t in toggles.ToList())
            {
                if (t != toggle)
                    t.isOn = false;
            }
        }

        public bool AnyTogglesOn()
        {
            return toggles.Any(t => t.isOn);
        }

        public IEnumerable<Toggle> ActiveToggles()
        {
            return toggles.Where(t => t.isOn);
        }

        public void SetAllTogglesOff()
        {
            bool old = allowSwitchOff;
            allowSwitchOff = true;
            foreach (var t in toggles.ToList())
                t.isOn = false;
            allowSwitchOff = old;
        }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        [SerializeField]
        private float m_FillAmount = 1;

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();

        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }
    }

    /// <summary>
    /// Arranges nothing, unlike Unity, which lays its children out in a grid of cells.
    /// </summary>
    public class GridLayoutGroup : MonoBehaviour
    {
    }

    public class GraphicRaycaster : MonoBehaviour
    {
        /// <summary>
        /// Ignores eventData and every Graphic's rect, unlike Unity, which hit-tests the graphics
        /// under the pointer; with no target, nothing is added.
        /// </summary>
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            for (var t = EventSystem.current.target == null ? null : EventSystem.current.target.transform; t != null; t = t.parent)
                resultAppendList.Add(new RaycastResult { gameObject = t.gameObject });
        }
    }
}

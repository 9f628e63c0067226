// Stand-in for Unity UI's controls UnityEngine.UI.Selectable, Button, Slider, Toggle and ToggleGroup.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// minValue and maxValue are fixed at 0 and 1 in this stub, unlike Unity's Slider, where both
    /// can be set; setting value here raises no onValueChanged, unlike Unity.
    /// </summary>
    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        float m_Value;

        public float minValue { get; } = 0f;
        public float maxValue { get; } = 1f;

        // Kept within minValue..maxValue.
        public float value
        {
            get => m_Value;
            set => m_Value = Math.Clamp(value, minValue, maxValue);
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();

        ToggleGroup m_Group;
        bool m_IsOn;

        public ToggleGroup group
        {
            get => m_Group;
            set
            {
                if (m_Group != null) m_Group.toggles.Remove(this);
                m_Group = value;
                if (m_Group == null) return;
                m_Group.toggles.Add(this);
                if (m_IsOn) m_Group.NotifyToggleOn(this);
            }
        }

        // A change fires onValueChanged; switching on first switches the group's other toggles off.
        public bool isOn
        {
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (value && m_Group != null) m_Group.NotifyToggleOn(this);
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();

        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (var other in toggles.ToArray())
                if (other != toggle) other.isOn = false;
        }
    }
}

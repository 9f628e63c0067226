// Stand-in for the AdvancedInspector editor plug-in: its serializable dictionary and inspector attributes (no editor here).
using System;
using System.Collections.Generic;

namespace AdvancedInspector
{
    [Serializable]
    public class UDictionary<TKey, TValue> : Dictionary<TKey, TValue> { }

    public enum HelpType { Error }

    [AttributeUsage(AttributeTargets.All)]
    public class GroupAttribute : Attribute
    {
        /// <summary>
        /// Name and colour are dropped here; the plug-in uses them to group fields.
        /// </summary>
        public GroupAttribute(string name, float r, float g, float b) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class InspectAttribute : Attribute
    {
        public InspectAttribute() { }
        public InspectAttribute(string method) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class HelpAttribute : Attribute
    {
        public HelpAttribute(HelpType type, string message) { }
    }
}

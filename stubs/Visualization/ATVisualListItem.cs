// Stand-in for the Atlas server: one entry of a selectable list in a parameter object.
using System;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualListItem
    {
        public ATVisualListItem(object a_key, string a_value, bool a_selected)
        {
            Key = a_key == null ? null : a_key.ToString();
            Value = a_value;
            Selected = a_selected;
        }

        public string Key { get; set; }

        public string Value { get; set; }

        public bool Selected { get; set; }

        public object Tag { get; set; }

        /// <summary>Further values the admin client shows beside the entry (e.g. "ObjectType").</summary>
        public System.Collections.Generic.Dictionary<string, string> Properties { get; set; } = new System.Collections.Generic.Dictionary<string, string>();

        public override string ToString() => Value;
    }
}

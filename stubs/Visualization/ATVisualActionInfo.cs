// Stand-in for the Atlas server: how the admin client shows an action (menu text and properties).
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualActionInfo
    {
        public const string SYS_VISUAL_ACTION_PROPERTY_DEFAULT_ACTION = "DefaultAction";
        public const string SYS_VISUAL_ACTION_PROPERTY_HIDDEN = "Hidden";

        public ATVisualActionInfo(string a_actionID, string a_displayName)
        {
            ActionID = a_actionID;
            DisplayName = a_displayName;
            Properties = new Dictionary<string, object>();
        }

        public string ActionID { get; set; }

        public string DisplayName { get; set; }

        public string ToolTip { get; set; }

        public Dictionary<string, object> Properties { get; private set; }

        public void AddProperty(string a_name, object a_value)
        {
            Properties[a_name] = a_value;
        }

        public object GetProperty(string a_name)
        {
            object value;
            return Properties.TryGetValue(a_name, out value) ? value : null;
        }
    }
}

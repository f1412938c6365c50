// Stand-in for the Atlas server: how the admin client shows one field of a parameter object.
using System;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualParameterInfo
    {
        /// <summary>A field without a display name of its own.</summary>
        public ATVisualParameterInfo(string a_name)
            : this(a_name, string.Empty, false, string.Empty)
        {
        }

        public ATVisualParameterInfo(string a_name, string a_displayName)
            : this(a_name, a_displayName, false, string.Empty)
        {
        }

        public ATVisualParameterInfo(string a_name, string a_displayName, bool a_mandatory)
            : this(a_name, a_displayName, a_mandatory, string.Empty)
        {
        }

        public ATVisualParameterInfo(string a_name, string a_displayName, bool a_mandatory, string a_description)
        {
            Name = a_name;
            DisplayName = a_displayName;
            Mandatory = a_mandatory;
            Description = a_description;
            VisualInfo = ATVisualServices.EnVisualInfo.Normal;
        }

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public bool Mandatory { get; set; }

        public string Description { get; set; }

        public ATVisualServices.EnVisualInfo VisualInfo { get; set; }
    }
}

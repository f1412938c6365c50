// Stand-in for the Atlas server: the type and authorisation level of a visual action.
using System;

namespace CALBEREL.Atlas.Visualization
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class ATVisualActionTypeAttribute : Attribute
    {
        public ATVisualActionTypes ActionType { get; set; }

        public ATVisualActionAuthorizationLevels ActionAuthorizationLevel { get; set; }

        public bool IsContainerAction { get; set; }
    }
}
